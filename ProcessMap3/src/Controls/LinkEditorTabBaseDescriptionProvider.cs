using System;
using System.ComponentModel;

namespace ProcessMap3.Controls
{
    /// <summary>
    /// Lets the forms designer show the abstract <typeparamref name="TAbstract"/> as the concrete
    /// <typeparamref name="TBase"/>; every other type is described as usual.
    /// </summary>
    public class LinkEditorTabBaseDescriptionProvider<TAbstract, TBase> : TypeDescriptionProvider
    {
        public LinkEditorTabBaseDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(TBase)))
        {
        }

        public override Type GetReflectionType(Type objectType, object instance)
        {
            return objectType == typeof(TAbstract) ? typeof(TBase) : base.GetReflectionType(objectType, instance);
        }

        public override object CreateInstance(System.IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            return base.CreateInstance(provider, objectType == typeof(TAbstract) ? typeof(TBase) : objectType, argTypes, args);
        }
    }
}
