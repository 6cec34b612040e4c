using System.Drawing;
using System.Windows.Forms;

namespace PELDEBEX.Client.Icon
{
    /// <summary>The icons of the client's controls. No art exists: each is a blank 16×16 placeholder.</summary>
    public static class ControlIconList
    {
        public const int Summary = 0;
        public const int Email = 1;
        public const int Calendar = 2;
        public const int MyFiles = 3;
        public const int Note = 4;
        public const int Task = 5;
        public const int PhoneCall = 6;
        public const int Opportunity = 7;
        public const int Invoice = 8;
        public const int PurchaseOrder = 9;
        public const int Waybill = 10;
        public const int Ticket = 11;
        public const int Roster = 12;
        public const int SMS = 13;
        public const int Recording = 14;
        public const int Fax = 15;
        public const int Sales = 16;

        public static ImageList ImageList { get; } = CreateImageList();

        private static ImageList CreateImageList()
        {
            var list = new ImageList { ImageSize = new Size(16, 16) };
            for (var i = 0; i <= Sales; i++)
            {
                list.Images.Add(new Bitmap(16, 16));
            }
            return list;
        }
    }
}
