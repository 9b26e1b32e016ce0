// Stand-in for the DevExpress XtraEditors controls: ImageListBoxControl, a list box bound to a
// list that draws each item's text (DisplayMember) after the ImageList picture at the index its
// ImageIndexMember property gives (none for -1). It follows the list's ListChanged and keeps the
// selected item; binding selects nothing.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// SortOrder is only kept here: the items stay in the bound list's order, where the DevExpress
    /// control sorts them by it.
    /// </summary>
    public class ImageListBoxControl : ListBox, ISupportInitialize
    {
        ImageList imageList;
        IList source;
        bool reloading;

        public ImageListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// BorderStyle is only kept here and hides the ListBox property of that name; the
        /// DevExpress control draws its border from it.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public string ImageIndexMember { get; set; }
        public SortOrder SortOrder { get; set; }

        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                ItemHeight = Math.Max(Font.Height, value == null ? 0 : value.ImageSize.Height) + 2;
            }
        }

        public new object DataSource
        {
            get { return source; }
            set
            {
                if (source is IBindingList)
                    ((IBindingList)source).ListChanged -= OnListChanged;
                source = value as IList;
                if (source is IBindingList)
                    ((IBindingList)source).ListChanged += OnListChanged;
                Reload();
            }
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            Reload();
        }

        // The selection follows its item; events are raised only when the selected item changes.
        void Reload()
        {
            object selected = SelectedItem;
            if (selected != null && (source == null || !source.Contains(selected)))
            {
                SelectedIndex = -1;
                selected = null;
            }
            reloading = true;
            BeginUpdate();
            Items.Clear();
            if (source != null)
                foreach (object item in source)
                    Items.Add(item);
            if (selected != null)
                SelectedIndex = Items.IndexOf(selected);
            EndUpdate();
            reloading = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!reloading)
                base.OnSelectedIndexChanged(e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (!reloading)
                base.OnSelectedValueChanged(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                int left = e.Bounds.Left + 2;
                if (imageList != null)
                {
                    PropertyDescriptor member = string.IsNullOrEmpty(ImageIndexMember)
                        ? null : TypeDescriptor.GetProperties(item)[ImageIndexMember];
                    int index = member == null ? -1 : (int)member.GetValue(item);
                    if (index >= 0 && index < imageList.Images.Count)
                        imageList.Draw(e.Graphics, left,
                            e.Bounds.Top + (e.Bounds.Height - imageList.ImageSize.Height) / 2, index);
                    left += imageList.ImageSize.Width + 4;
                }
                var bounds = new Rectangle(left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, bounds, e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
        }
    }
}
