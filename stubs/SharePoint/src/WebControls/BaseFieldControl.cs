// Stand-in for SharePoint: the control that shows a field of a list item in a list form. Its rendering template is
// the markup of the user control "~/_controltemplates/{template name}.ascx", put into TemplateContainer.
namespace Microsoft.SharePoint.WebControls
{
    using System.Web.Hosting;
    using System.Web.UI;

    public enum SPControlMode
    {
        Invalid = 0,
        Display = 1,
        Edit = 2,
        New = 3
    }

    /// <summary>Holds the controls of the rendering template; FindControl looks them up by ID.</summary>
    public class TemplateContainer : Control, INamingContainer
    {
    }

    public abstract class BaseFieldControl : SPControl
    {
        private TemplateContainer templateContainer;
        private string displayTemplateName;

        protected BaseFieldControl()
        {
            this.ControlMode = SPControlMode.Display;
        }

        public string FieldName { get; set; }

        /// <summary>The field shown; the list form sets it with the list and item.</summary>
        public SPField Field { get; set; }

        public SPControlMode ControlMode { get; set; }

        /// <summary>The list item shown (an SPListItem).</summary>
        public object Item { get; set; }

        public SPList List { get; set; }

        public virtual object Value { get; set; }

        protected TemplateContainer TemplateContainer
        {
            get { return this.templateContainer; }
        }

        protected virtual string DefaultTemplateName
        {
            get { return null; }
        }

        public virtual string DisplayTemplateName
        {
            get { return this.displayTemplateName; }
            set { this.displayTemplateName = value; }
        }

        /// <summary>Loads the rendering template for the mode (the display template when displaying) into TemplateContainer.</summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            this.templateContainer = new TemplateContainer();
            this.Controls.Add(this.templateContainer);
            string name = this.ControlMode == SPControlMode.Display ? this.DisplayTemplateName : this.DefaultTemplateName;
            string path = "~/_controltemplates/" + name + ".ascx";
            if (!string.IsNullOrEmpty(name) && this.Page != null && HostingEnvironment.VirtualPathProvider != null && HostingEnvironment.VirtualPathProvider.FileExists(path))
            {
                Control template = this.Page.LoadControl(path);
                while (template.Controls.Count > 0)
                {
                    this.templateContainer.Controls.Add(template.Controls[0]);
                }
            }
        }
    }
}
