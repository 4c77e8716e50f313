// Stand-in for SharePoint: features and their receivers. A host activates a feature by calling its receiver with
// new SPFeatureReceiverProperties(new SPFeature(site)).
namespace Microsoft.SharePoint
{
    public abstract class SPFeatureReceiver
    {
        public virtual void FeatureActivated(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureInstalled(SPFeatureReceiverProperties properties)
        {
        }

        public virtual void FeatureUninstalling(SPFeatureReceiverProperties properties)
        {
        }
    }

    public sealed class SPFeatureReceiverProperties
    {
        public SPFeatureReceiverProperties(SPFeature feature)
        {
            this.Feature = feature;
        }

        public SPFeature Feature { get; private set; }
    }

    public sealed class SPFeature
    {
        /// <param name="parent">What the feature is activated on: the SPSite of a site-scoped feature.</param>
        public SPFeature(object parent)
        {
            this.Parent = parent;
        }

        public object Parent { get; private set; }
    }
}
