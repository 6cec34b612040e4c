namespace PELDEBEX.ServerCluster.Object
{
    /// <summary>Content types of this version.</summary>
    public enum ItemType
    {
        Unknown, Summary, Email, Calendar, Resource, Sale, Roster, Task, Ticket, Oppo, Payment, PurchaseOrder, Waybill, Dispatch, SMS
    }
}

namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>Content types of the older version.</summary>
    public enum ItemType
    {
        ENTITY, DOCUMENT, EMAIL, FAX, RECORDING, PHONE, CALENDAR, NOTE, TASK, OPPORTUNITY, LEAD
    }
}

namespace PELDEBEX.ServerCluster.License
{
    public enum ClientFeatureType
    {
        Email, Calendar, Sale, Rota, Ticket, Payment, Waybill, Dispatch, SendSMS, Note, Recordings, Voicemail, Fax
    }
}
