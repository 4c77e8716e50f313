// Stand-in for SharePoint: the shared personalization of a web part page, kept in its web (and so in the store): the
// values of its web parts' Personalizable(Shared) properties, by page, part ID and property name. Mono's System.Web has
// no working web part manager, so the page hands its parts over: ApplyPersonalizationState sets the kept values on a
// part, SaveChanges keeps the part's current ones.
namespace Microsoft.SharePoint.WebPartPages
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Web.UI.WebControls.WebParts;

    public sealed class SPLimitedWebPartManager
    {
        private readonly SPWeb web;
        private readonly string page;

        internal SPLimitedWebPartManager(SPWeb web, string page)
        {
            this.web = web;
            this.page = page;
        }

        public void ApplyPersonalizationState(WebPart webPart)
        {
            object value;
            foreach (PropertyInfo property in SharedProperties(webPart))
            {
                if (this.web.Personalization.TryGetValue(this.Key(webPart, property), out value))
                {
                    property.SetValue(webPart, value, null);
                }
            }
        }

        public void SaveChanges(WebPart webPart)
        {
            lock (SPStore.Sync)
            {
                foreach (PropertyInfo property in SharedProperties(webPart))
                {
                    this.web.Personalization[this.Key(webPart, property)] = property.GetValue(webPart, null);
                }
            }
            SPStore.Save();
        }

        private static IEnumerable<PropertyInfo> SharedProperties(WebPart webPart)
        {
            return webPart.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(PersonalizableAttribute), true)
                .Cast<PersonalizableAttribute>().Any(a => a.Scope == PersonalizationScope.Shared));
        }

        private string Key(WebPart webPart, PropertyInfo property)
        {
            return this.page + "|" + webPart.ID + "|" + property.Name;
        }
    }
}
