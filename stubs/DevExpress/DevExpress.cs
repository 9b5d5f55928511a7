// Stand-in for the DevExpress WinForms library (commercial, not served here): only the members that
// Lanmefen.Controles calls, built over the plain WinForms controls.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class AppearanceObject
    {
        private readonly Control owner;
        private Color backColor;

        /// <summary>
        /// The appearance of <paramref name="owner"/>: its colours show on that control, as DevExpress
        /// paints its editors with their appearance.
        /// </summary>
        public AppearanceObject(Control owner = null)
        {
            this.owner = owner;
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                if (owner != null) owner.BackColor = value;
            }
        }
        public Color BackColor2 { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;

    public class RepositoryItem
    {
        protected readonly TextBox Editor;

        public RepositoryItem(TextBox editor)
        {
            Editor = editor;
            Appearance = new AppearanceObject(editor);
        }

        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool AutoHeight
        {
            get { return Editor.AutoSize; }
            set { Editor.AutoSize = value; }
        }
        public bool ReadOnly
        {
            get { return Editor.ReadOnly; }
            set { Editor.ReadOnly = value; }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit(TextBox editor) : base(editor) { }

        public CharacterCasing CharacterCasing
        {
            get { return Editor.CharacterCasing; }
            set { Editor.CharacterCasing = value; }
        }
        public int MaxLength
        {
            get { return Editor.MaxLength; }
            set { Editor.MaxLength = value; }
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;

    public enum FormBorderEffect { Default, None, Shadow, Glow }

    /// <summary>
    /// Text editor: the text box itself is the mask box, and Properties forwards to it.
    /// </summary>
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }
        /// <summary>
        /// In this stub, MaskBox is the TextEdit itself. In DevExpress, it is a separate inner text
        /// box hosted by the editor.
        /// </summary>
        public TextBox MaskBox
        {
            get { return this; }
        }
    }

    public class XtraForm : Form
    {
        /// <summary>
        /// This Appearance has no owner, so a BackColor set on it never reaches the form, and
        /// FormBorderEffect is only stored. DevExpress XtraForm applies both to the window.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormBorderEffect FormBorderEffect { get; set; }
    }
}
