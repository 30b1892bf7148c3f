/*
 * Implements a dialog for splitting component names between two list boxes, lbComps and
 * lbSelected. The speed buttons move selected or all items across, and every move refreshes which
 * buttons are enabled. After a move-all, the name held in FFormName is moved back to the top of
 * whichever list holds it. The window's size, position and left panel width are saved to a fixed
 * registry key on close and restored on show. OK and Cancel are re-centered whenever the form
 * resizes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace dntcedit
{
    [Borland.Delphi.TUnitNameAttribute("dntcedit")]
    public class TfrmNotTranslate : TForm
    {
        public TPanel Panel1;
        public TLabel Label1;
        public TPanel Panel2;
        public TBevel Bevel1;
        public TButton btOK;
        public TButton btCancel;
        public TPanel Panel3;
        public TPanel Panel4;
        public TListBox lbComps;
        public TLabel Label2;
        public TSplitter Splitter1;
        public TPanel Panel5;
        public TPanel Panel6;
        public TSpeedButton sbAdd;
        public TSpeedButton sbAddAll;
        public TSpeedButton sbRemove;
        public TSpeedButton sbRemoveAll;
        public TPanel Panel7;
        public TLabel Label3;
        public TListBox lbSelected;
        /// <summary>
        /// MoveAll keeps this name at index 0 of whichever list contains it.
        /// </summary>
        internal string FFormName;

        public void sbAddAllClick(object Sender)
        {
            this.MoveAll(this.lbComps.Items, this.lbSelected.Items);
        }

        public void sbRemoveAllClick(object Sender)
        {
            this.MoveAll(this.lbSelected.Items, this.lbComps.Items);
        }

        public void sbAddClick(object Sender)
        {
            this.MoveSelection(this.lbComps, this.lbSelected);
        }

        public void sbRemoveClick(object Sender)
        {
            this.MoveSelection(this.lbSelected, this.lbComps);
        }

        public void lbCompsClick(object Sender)
        {
            // Sender is ignored, so any handler can call this to refresh the buttons. Add and
            // Remove need a selection, and Add All and Remove All need a non-empty list.
            sbAdd.Enabled = lbComps.SelCount > 0;
            sbRemove.Enabled = lbSelected.SelCount > 0;
            sbAddAll.Enabled = this.lbComps.Items.Count > 0;
            sbRemoveAll.Enabled = this.lbSelected.Items.Count > 0;
        }

        public void FormClose(object Sender, ref TCloseAction Action)
        {
            // Free in the finally block releases the registry object even if a write throws.
            TRegistry Reg = new TRegistry();
            try
            {
                // Passing true creates the key if it is missing, so the first close always stores
                // the geometry.
                Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeComponents", true);
                Reg.WriteInteger("Width", this.Width);
                Reg.WriteInteger("Height", this.Height);
                Reg.WriteInteger("Top", this.Top);
                Reg.WriteInteger("Left", this.Left);
                Reg.WriteInteger("LeftWidth", Panel4.Width);
            }
            finally
            {
                Reg.Free();
            }
        }

        public void FormShow(object Sender)
        {
            TRegistry Reg = new TRegistry();
            try
            {
                // Passing false does not create the key. If the key is missing, the form keeps its
                // design-time geometry, and returning here also skips the button refresh at the
                // end of the method.
                if (!Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeComponents", false))
                    return;
                if (Reg.ValueExists("Width"))
                    this.Width = Reg.ReadInteger("Width");
                if (Reg.ValueExists("Height"))
                    this.Height = Reg.ReadInteger("Height");
                if (Reg.ValueExists("Top"))
                    this.Top = Reg.ReadInteger("Top");
                if (Reg.ValueExists("Left"))
                    this.Left = Reg.ReadInteger("Left");
                if (Reg.ValueExists("LeftWidth"))
                    Panel4.Width = Reg.ReadInteger("LeftWidth");
            }
            finally
            {
                Reg.Free();
            }
            // Runs after geometry is restored, so the buttons match the initial list contents.
            this.lbCompsClick(this.lbComps);
        }

        public void FormResize(object Sender)
        {
            // Places the buttons 16 px apart around the panel's center. For example, with a width
            // of 400 and an OK width of 75, OK goes to 117 and Cancel to 208.
            btOK.Left = Panel2.Width / 2 - btOK.Width - 8;
            btCancel.Left = Panel2.Width / 2 + 8;
        }

        internal void MoveAll(TStrings SrcList, TStrings DestList)
        {
            // Turning Sorted on before the transfer sorts both lists, so moved items land in
            // alphabetical order.
            this.lbComps.Sorted = true;
            this.lbSelected.Sorted = true;
            // Always takes index 0 and deletes it, which stays valid as the source shrinks until
            // it is empty.
            while (SrcList.Count > 0)
            {
                DestList.Add(SrcList.get_Strings(0));
                SrcList.Delete(0);
            }
            this.lbCompsClick(this);
            // Sorting is turned off again so that Items.Move below can place FFormName out of
            // alphabetical order.
            this.lbComps.Sorted = false;
            this.lbSelected.Sorted = false;
            // For example, after sorting to Button1, Form1, Label1 with FFormName set to Form1,
            // the index is 1 and Form1 moves to 0.
            int index = this.lbComps.Items.IndexOf(this.FFormName);
            if (index >= 0)
            {
                // Index 0 is already at the top, so there is nothing to move.
                if (index <= 0)
                    return;
                this.lbComps.Items.Move(index, 0);
            }
            else
            {
                // Reached only when lbComps lacks the name. Both a not-found result (-1) and index
                // 0 return without moving anything.
                int num = this.lbSelected.Items.IndexOf(this.FFormName);
                if (num <= 0)
                    return;
                this.lbSelected.Items.Move(num, 0);
            }
        }

        internal void MoveSelection(TListBox SrcLB, TListBox DestLB)
        {
            // The bound is re-read on every pass, so deletions inside the loop shrink it safely.
            for (int index = 0; index <= SrcLB.Items.Count - 1; index++)
            {
                if (SrcLB.get_Selected(index))
                {
                    DestLB.Items.Add(SrcLB.Items.get_Strings(index));
                    SrcLB.Items.Delete(index);
                    // After Delete the next item slides into this index, so stepping back makes it
                    // get checked too. For example, with A and B both selected, A moves, the index
                    // returns to 0, and B is tested next.
                    index--;
                }
            }
            this.lbCompsClick(this);
        }

        [MessageMethod(36)]
        public virtual void WMGetMinMaxInfo(ref TWMGetMinMaxInfo Message)
        {
            // The base handler runs first so that the default limits are filled in before the
            // minimum is raised.
            base.WMGetMinMaxInfo(ref Message);
            tagMINMAXINFO minMaxInfo = Message.MinMaxInfo;
            minMaxInfo.ptMinTrackSize.X = 387;
            minMaxInfo.ptMinTrackSize.Y = 353;
            // The edited local is assigned back to Message.MinMaxInfo, which is how the 387 x 353
            // minimum tracking size reaches the message.
            Message.MinMaxInfo = minMaxInfo;
        }

        public TfrmNotTranslate(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>
        /// This constructor forwards Dummy and Options unchanged to the matching base constructor.
        /// </summary>
        [TIdentifier("CreateNew")]
        public TfrmNotTranslate(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue(default(FormCreateOptions))] FormCreateOptions Options) : base(AOwner, Dummy, Options)
        {
        }

        /// <summary>
        /// Makes sure the dntcedit unit type is initialized before this form type is used.
        /// </summary>
        static TfrmNotTranslate()
        {
            RuntimeHelpers.RunClassConstructor(typeof(dntcedit.Units.dntcedit).TypeHandle);
        }
    }
}
