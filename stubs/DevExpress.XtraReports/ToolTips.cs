// Stands in for DevExpress.Utils (not available): the super tool-tip types a Gantt activity fills
// and hands to a ToolTipController.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipType
    {
        Default,
        Standard,
        SuperTip,
        Flyout
    }

    public class TextOptions
    {
        public VertAlignment VAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseImage { get; set; }

        public bool UseTextOptions { get; set; }
    }

    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }
    }

    public class ToolTipItem
    {
        public ToolTipItem()
        {
            Appearance = new AppearanceObject();
            AllowHtmlText = DefaultBoolean.Default;
        }

        public string Text { get; set; }

        public DefaultBoolean AllowHtmlText { get; set; }

        public Font Font { get; set; }

        public AppearanceObject Appearance { get; private set; }

        public int MaxWidth { get; set; }
    }

    public class SuperToolTip
    {
        public SuperToolTip()
        {
            Items = new Collection<ToolTipItem>();
            AllowHtmlText = DefaultBoolean.Default;
        }

        public Collection<ToolTipItem> Items { get; private set; }

        public DefaultBoolean AllowHtmlText { get; set; }

        public bool FixedTooltipWidth { get; set; }

        public int MaxWidth { get; set; }
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs()
        {
            AllowHtmlText = DefaultBoolean.Default;
        }

        public SuperToolTip SuperTip { get; set; }

        public ToolTipType ToolTipType { get; set; }

        public DefaultBoolean AllowHtmlText { get; set; }

        public bool AutoHide { get; set; }
    }

    /// <summary>
    /// Shows a hint with a Windows Forms tool tip on a small owner window placed at the position;
    /// HTML tags are dropped since a plain tool tip shows text only.
    /// </summary>
    public class ToolTipController : IDisposable
    {
        private const int AutoHideDelay = 5000;

        private Form _owner;
        private ToolTip _toolTip;

        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPosition)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }
            // This stub shows only the joined item text. It ignores ToolTipType, item fonts,
            // MaxWidth and appearance settings, which DevExpress uses when it draws a super tip.
            var text = GetText(args);
            HideHint();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            _owner = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = screenPosition,
                Size = new Size(1, 1),
                Opacity = 0
            };
            _owner.Show();
            _toolTip = new ToolTip();
            if (args.AutoHide)
            {
                _toolTip.Show(text, _owner, 0, 16, AutoHideDelay);
            }
            else
            {
                _toolTip.Show(text, _owner, 0, 16);
            }
        }

        public void HideHint()
        {
            if (_toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
            }
            if (_owner != null)
            {
                _owner.Dispose();
                _owner = null;
            }
        }

        /// <summary>
        /// The text of all items, one per line; with HTML allowed, &lt;br&gt; becomes a line break
        /// and other tags are dropped.
        /// </summary>
        internal static string GetText(ToolTipControllerShowEventArgs args)
        {
            if (args.SuperTip == null)
            {
                return string.Empty;
            }
            var lines = new System.Collections.Generic.List<string>();
            foreach (var item in args.SuperTip.Items)
            {
                var text = item.Text ?? string.Empty;
                var html = item.AllowHtmlText == DefaultBoolean.True
                           || (item.AllowHtmlText == DefaultBoolean.Default
                               && (args.SuperTip.AllowHtmlText == DefaultBoolean.True || args.AllowHtmlText == DefaultBoolean.True));
                if (html)
                {
                    text = System.Text.RegularExpressions.Regex.Replace(text, @"<br\s*/?>", Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    text = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", string.Empty));
                }
                lines.Add(text);
            }
            return string.Join(Environment.NewLine, lines);
        }

        public void Dispose()
        {
            HideHint();
        }
    }
}
