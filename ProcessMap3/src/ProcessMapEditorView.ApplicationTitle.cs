/*
 * Part of the main form that holds its title, a fixed prefix joined to the client application
 * version once, when the class is initialized.
 */
using System;
using DevComponents.DotNetBar;
using ProcessMap.Client;


namespace ProcessMap3
{
    public partial class ProcessMapEditorView : Office2007RibbonForm, IProcessMapEditorView
    {
        private static readonly string ApplicationTitle = String.Concat("Valnomex AB - ProcessMap ",
                                                                        ClientApplication.ApplicationVersion);
    }
}
