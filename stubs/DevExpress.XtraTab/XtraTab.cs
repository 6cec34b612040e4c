// Stand-in for DevExpress XtraTab, which no registry here serves: only the members the content
// panels call, working on WinForms' own TabControl. The pages are kept here, so a page can be
// hidden (PageVisible) and the selection holds whether or not the control has a window yet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}

namespace DevExpress.XtraTab
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public class XtraTabPage : TabPage
    {
        private bool m_visible = true;

        internal XtraTabControl Owner { get; set; }

        public bool PageVisible
        {
            get => m_visible;
            set
            {
                m_visible = value;
                Owner?.SyncPages();
            }
        }

        public string Tooltip
        {
            get => ToolTipText;
            set => ToolTipText = value;
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly List<XtraTabPage> m_pages = new List<XtraTabPage>();
        private readonly XtraTabControl m_owner;

        internal XtraTabPageCollection(XtraTabControl owner) => m_owner = owner;

        public int Count => m_pages.Count;

        public XtraTabPage this[int index] => m_pages[index];

        public void Add(XtraTabPage page)
        {
            m_pages.Add(page);
            page.Owner = m_owner;
            m_owner.SyncPages();
        }

        public void Remove(XtraTabPage page)
        {
            if (m_pages.Remove(page))
            {
                page.Owner = null;
                m_owner.SyncPages();
            }
        }

        public bool Contains(XtraTabPage page) => m_pages.Contains(page);

        public IEnumerator<XtraTabPage> GetEnumerator() => m_pages.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage m_selected;
        private bool m_syncing;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            ShowToolTips = true;
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public new XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage
        {
            get => m_selected;
            set => SelectPage(value);
        }

        public int SelectedTabPageIndex
        {
            get => TabPages.ToList().IndexOf(m_selected);
            set => SelectPage(TabPages[value]);
        }

        public ImageList Images
        {
            get => ImageList;
            set => ImageList = value;
        }

        public BorderStyles BorderStyle { get; set; }

        public BorderStyles BorderStylePage { get; set; }

        public DefaultBoolean HeaderAutoFill
        {
            get => SizeMode == TabSizeMode.FillToRight ? DefaultBoolean.True : DefaultBoolean.False;
            set => SizeMode = value == DefaultBoolean.True ? TabSizeMode.FillToRight : TabSizeMode.Normal;
        }

        public DefaultBoolean MultiLine
        {
            get => Multiline ? DefaultBoolean.True : DefaultBoolean.False;
            set => Multiline = value == DefaultBoolean.True;
        }

        public TabHeaderLocation HeaderLocation
        {
            get => (TabHeaderLocation) Alignment;
            set => Alignment = (TabAlignment) value;
        }

        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout();

        /// <summary>Shows the visible pages in their order; a hidden or removed selected page gives the selection to the first shown one.</summary>
        internal void SyncPages()
        {
            var shown = TabPages.Where(p => p.PageVisible).ToList<TabPage>();
            m_syncing = true;
            try
            {
                foreach (var page in base.TabPages.Cast<TabPage>().Except(shown).ToList())
                {
                    base.TabPages.Remove(page);
                }
                for (var i = 0; i < shown.Count; i++)
                {
                    if (i >= base.TabPages.Count || base.TabPages[i] != shown[i])
                    {
                        base.TabPages.Insert(i, shown[i]);
                    }
                }
            }
            finally
            {
                m_syncing = false;
            }
            SelectPage(shown.Contains(m_selected) ? m_selected : (XtraTabPage) shown.FirstOrDefault());
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!m_syncing)
            {
                SelectPage(SelectedTab as XtraTabPage);
            }
        }

        private void SelectPage(XtraTabPage page)
        {
            if (page != null && !(TabPages.Contains(page) && page.PageVisible))
            {
                return;
            }
            if (page != null)
            {
                m_syncing = true;
                try
                {
                    SelectedTab = page;
                }
                finally
                {
                    m_syncing = false;
                }
            }
            if (page == m_selected)
            {
                return;
            }
            var prev = m_selected;
            m_selected = page;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, page));
        }
    }
}
