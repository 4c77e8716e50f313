/*
 * Undoable command that swaps the whole map by passing XML to a caller-supplied loader: Execute
 * and Redo load NewXml, and Undo loads OriginalXml.
 */
using System;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;

namespace ProcessMap3.Commands
{
    public class CopyMapCommand : Command
    {
        public string OriginalXml;
        public string NewXml;
        /// <summary>
        /// Must be assigned, along with both XML strings, before the command executes.
        /// </summary>
        public Func<string, bool> LoadXmlProc;

        public CopyMapCommand()
            : base("Copy Map Command")
        {
            
        }

        protected override void Execute(bool undoEnabled)
        {
            LoadXmlProc(NewXml);
        }

        protected override void Undo()
        {
            LoadXmlProc(OriginalXml);
        }

        protected override void Redo()
        {
            Execute(true);
        }
    }
}
