// Working replacement for the outside HeaderPanel control, which no package registry serves:
// a panel painted with a gradient face, a border and, when CaptionVisible, a caption band.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace PanelControl.Controls
{
    public enum BorderStyles
    {
        ThreeD
    }

    public enum CaptionPositions
    {
        Left
    }
}

namespace PanelControl.Controls.Windows
{
    public class HeaderPanel : Panel
    {
        #region Member
        private Color _BorderColor = SystemColors.ActiveCaption;
        private PanelControl.Controls.BorderStyles _BorderStyle = PanelControl.Controls.BorderStyles.ThreeD;
        private Color _CaptionBeginColor = SystemColors.InactiveCaption;
        private Color _CaptionEndColor = SystemColors.ActiveCaption;
        private LinearGradientMode _CaptionGradientDirection = LinearGradientMode.Vertical;
        private int _CaptionHeight = 19;
        private PanelControl.Controls.CaptionPositions _CaptionPosition = PanelControl.Controls.CaptionPositions.Left;
        private string _CaptionText = "";
        private bool _CaptionVisible = true;
        private LinearGradientMode _GradientDirection = LinearGradientMode.Vertical;
        private Color _GradientEnd = SystemColors.Control;
        private Color _GradientStart = SystemColors.Control;
        private Image _PanelIcon = null;
        private bool _PanelIconVisible = false;
        private bool _TextAntialias = true;
        #endregion

        public HeaderPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        #region Properties
        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; Invalidate(); }
        }

        public new PanelControl.Controls.BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set { _BorderStyle = value; Invalidate(); }
        }

        public Color CaptionBeginColor
        {
            get { return _CaptionBeginColor; }
            set { _CaptionBeginColor = value; Invalidate(); }
        }

        public Color CaptionEndColor
        {
            get { return _CaptionEndColor; }
            set { _CaptionEndColor = value; Invalidate(); }
        }

        public LinearGradientMode CaptionGradientDirection
        {
            get { return _CaptionGradientDirection; }
            set { _CaptionGradientDirection = value; Invalidate(); }
        }

        public int CaptionHeight
        {
            get { return _CaptionHeight; }
            set { _CaptionHeight = value; Invalidate(); }
        }

        public PanelControl.Controls.CaptionPositions CaptionPosition
        {
            get { return _CaptionPosition; }
            set { _CaptionPosition = value; Invalidate(); }
        }

        public string CaptionText
        {
            get { return _CaptionText; }
            set { _CaptionText = value; Invalidate(); }
        }

        public bool CaptionVisible
        {
            get { return _CaptionVisible; }
            set { _CaptionVisible = value; Invalidate(); }
        }

        public LinearGradientMode GradientDirection
        {
            get { return _GradientDirection; }
            set { _GradientDirection = value; Invalidate(); }
        }

        public Color GradientEnd
        {
            get { return _GradientEnd; }
            set { _GradientEnd = value; Invalidate(); }
        }

        public Color GradientStart
        {
            get { return _GradientStart; }
            set { _GradientStart = value; Invalidate(); }
        }

        public Image PanelIcon
        {
            get { return _PanelIcon; }
            set { _PanelIcon = value; Invalidate(); }
        }

        public bool PanelIconVisible
        {
            get { return _PanelIconVisible; }
            set { _PanelIconVisible = value; Invalidate(); }
        }

        public bool TextAntialias
        {
            get { return _TextAntialias; }
            set { _TextAntialias = value; Invalidate(); }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle face = ClientRectangle;
            if (face.Width <= 0 || face.Height <= 0) return;
            Graphics g = e.Graphics;
            using (LinearGradientBrush brush = new LinearGradientBrush(face, GradientStart, GradientEnd, GradientDirection))
            {
                g.FillRectangle(brush, face);
            }

            //caption band doc theo canh trai, chu viet doc
            if (CaptionVisible && CaptionHeight > 0)
            {
                Rectangle band = new Rectangle(0, 0, CaptionHeight, face.Height);
                using (LinearGradientBrush brush = new LinearGradientBrush(band, CaptionBeginColor, CaptionEndColor, CaptionGradientDirection))
                {
                    g.FillRectangle(brush, band);
                }
                int textTop = 0;
                if (PanelIconVisible && PanelIcon != null)
                {
                    g.DrawImage(PanelIcon, 2, 2, CaptionHeight - 4, CaptionHeight - 4);
                    textTop = CaptionHeight;
                }
                g.TextRenderingHint = TextAntialias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
                using (SolidBrush textBrush = new SolidBrush(ForeColor))
                {
                    //chu doc tu duoi len
                    GraphicsState state = g.Save();
                    g.TranslateTransform(0, face.Height);
                    g.RotateTransform(-90);
                    g.DrawString(CaptionText, Font, textBrush, new RectangleF(2, 0, face.Height - textTop, CaptionHeight));
                    g.Restore(state);
                }
            }

            ControlPaint.DrawBorder(g, face, BorderColor, ButtonBorderStyle.Outset);
            base.OnPaint(e);
        }
    }
}
