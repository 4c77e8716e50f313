// Stand-in for SharePoint: plain ASP.NET controls of the SharePoint look (encoded literal, grid view, input form
// sections and controls).
namespace Microsoft.SharePoint.WebControls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>A literal whose text is HTML-encoded when rendered.</summary>
    public class EncodedLiteral : Literal
    {
        public EncodedLiteral()
        {
            this.Mode = LiteralMode.Encode;
        }
    }

    public class SPGridView : GridView
    {
    }

    /// <summary>A titled section of an input form: the title, the description, then the controls it holds.</summary>
    [ParseChildren(false)]
    public class InputFormSection : UserControl
    {
        public string Title { get; set; }

        public string Description { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"ms-formsection\"><h3>{0}</h3><div class=\"ms-descriptiontext\">{1}</div>", HttpUtility.HtmlEncode(this.Title), HttpUtility.HtmlEncode(this.Description));
            this.RenderChildren(writer);
            writer.Write("</div>");
        }
    }

    /// <summary>A labelled input in a form section: the label, then the controls it holds.</summary>
    [ParseChildren(false)]
    public class InputFormControl : UserControl
    {
        public string LabelText { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"ms-formcontrol\"><label>{0}</label>", HttpUtility.HtmlEncode(this.LabelText));
            this.RenderChildren(writer);
            writer.Write("</div>");
        }
    }
}
