/*
 * Actions that switch the active language of a TsiCustomLang or a TsiLangDispatcher. TsiLangAction
 * holds at most one explicit link, to a language component or to a dispatcher, and clears it when
 * the linked component is removed. Without a link, it searches the target's form for the first
 * matching component. TsiLangChangeLanguage resolves the component in the same order on execute
 * and on update, giving a dispatcher precedence, then sets or compares its own ActiveLanguage
 * number.
 */
namespace siActns
{
	using Borland.Delphi;
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Borland.Vcl;

    [TUnitName("siActns")]
	public partial class TsiLangAction : TAction
	{
		/// <summary>
		/// Linking a language component clears the dispatcher link, so only one is set. That
		/// clearing calls SetsiLangDispatcher with null, which stops there without clearing back.
		/// FreeNotification makes Notification fire when the component is destroyed.
		/// </summary>
		internal void SetsiLang(raltaLia.TsiCustomLang Value)
		{
			if (Value != FsiLang)
			{
				FsiLang = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
					siLangDispatcher = null;
				}
			}
		}
		internal void SetsiLangDispatcher([In] raltaLia.TsiLangDispatcher Value)
		{
			if (Value != FsiLangDispatcher)
			{
				FsiLangDispatcher = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
					siLang = null;
				}
			}
		}
		/// <summary>
		/// The form is the target itself or the owner of the target component. Returns the first
		/// dispatcher in the form's component order, or null when there is no form or none is
		/// found.
		/// </summary>
		internal raltaLia.TsiLangDispatcher GetsiLangDispatcher(Object Target)
		{
			int i = default;
			TCustomForm Form;
			raltaLia.TsiLangDispatcher result = default;
			if (Target is TCustomForm)
			{
				Form = Target as TCustomForm;
			}
			else
			{
				Form = TComponentHelper.get_Owner(Target as Component) as TCustomForm;
			}
			result = null;
			if (Form == null)
			{
				return result;
			}
			for (i = 0; i <= TComponentHelper.get_ComponentCount(Form) - 1; i++)
			{
				if (TComponentHelper.get_Components(Form, i) is raltaLia.TsiLangDispatcher)
				{
					result = TComponentHelper.get_Components(Form, i) as raltaLia.TsiLangDispatcher;
					return result;
				}
			}
			return result;
		}
		/// <summary>
		/// Same search as GetsiLangDispatcher, for the first TsiCustomLang; it is virtual, so
		/// descendants can change how the component is found.
		/// </summary>
		protected internal virtual raltaLia.TsiCustomLang GetsiLang(Object Target)
		{
			int i = default;
			TCustomForm Form = default;
			raltaLia.TsiCustomLang result = default;
			if (Target is TCustomForm)
			{
				Form = Target as TCustomForm;
			}
			else
			{
				Form = TComponentHelper.get_Owner(Target as Component) as TCustomForm;
			}
			result = null;
			if (Form == null)
			{
				return result;
			}
			for (i = 0; i <= TComponentHelper.get_ComponentCount(Form) - 1; i++)
			{
				if (TComponentHelper.get_Components(Form, i) is raltaLia.TsiCustomLang)
				{
					result = TComponentHelper.get_Components(Form, i) as raltaLia.TsiCustomLang;
					return result;
				}
			}
			return result;
		}
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			// Drops the links when the linked component is freed, so no reference to a destroyed
			// component remains.
			if (Operation == TOperation.opRemove && AComponent == siLang)
			{
				siLang = null;
			}
			if (Operation == TOperation.opRemove && AComponent == siLangDispatcher)
			{
				siLangDispatcher = null;
			}
		}
		public override bool HandlesTarget(Object Target)
		{
			bool result = default;
			// The action accepts any target as long as its own owner is a form.
			result = TComponentHelper.get_Owner(this) is TCustomForm;
			return result;
		}
		[Browsable(false)]
		public raltaLia.TsiCustomLang siLang
		{
			get
			{
				raltaLia.TsiCustomLang result = default;
				result = FsiLang;
				return result;
			}
			set
			{
                this.SetsiLang(value);
            }
		}
		[Browsable(false)]
		public raltaLia.TsiLangDispatcher siLangDispatcher
		{
			get
			{
				raltaLia.TsiLangDispatcher result = default;
				result = FsiLangDispatcher;
				return result;
			}
			[param: In]
			set
			{
                this.SetsiLangDispatcher(value);
            }
		}
		public TsiLangAction(Component AOwner) : base(AOwner)
		{

		}
	}

	[TUnitName("siActns")]
	public partial class TsiLangChangeLanguage : TsiLangAction
	{
		/// <summary>
		/// 1-based language number applied on execute; the constructor starts it at 1.
		/// </summary>
		internal Int32 FActiveLanguage;
		internal void SetActiveLanguage([In] Int32 Value)
		{
			if (FActiveLanguage != Value)
			{
				FActiveLanguage = Value;
			}
		}
		public override void ExecuteTarget(Object Target)
		{
			raltaLia.TsiCustomLang sl = default;
			raltaLia.TsiLangDispatcher sd = default;
			// Precedence: explicit dispatcher, then a dispatcher found on the form, then an
			// explicit language component, then one found on the form. A language component is
			// used only when no dispatcher is found at all.
			if (siLangDispatcher != null)
			{
				sd = siLangDispatcher;
			}
			else
			{
				sd = GetsiLangDispatcher(Target);
			}
			if (sd == null)
			{
				if (siLang != null)
				{
					sl = siLang;
				}
				else
				{
					sl = GetsiLang(Target);
				}
			}
			else
			{
				sl = null;
			}
			if (sl != null)
			{
				sl.ActiveLanguage = ActiveLanguage;
			}
			else
			{
				sd.ActiveLanguage = ActiveLanguage;
			}
		}
		public override void UpdateTarget(Object Target)
		{
			raltaLia.TsiLangDispatcher sd = default;
			raltaLia.TsiCustomLang sl = default;
			if (siLangDispatcher != null)
			{
				sd = siLangDispatcher;
			}
			else
			{
				sd = GetsiLangDispatcher(Target);
			}
			if (sd == null)
			{
				if (siLang != null)
				{
					sl = siLang;
				}
				else
				{
					sl = GetsiLang(Target);
				}
			}
			else
			{
				sl = null;
			}
			// Enabled when either component is resolved; Checked when that component's
			// ActiveLanguage equals this action's. For example, an action set to 2 shows checked
			// while the dispatcher is on language 2.
			Enabled = sd != null || sl != null;
			Checked = ((sd != null && sd.ActiveLanguage == FActiveLanguage))
					  || ((sl != null && sl.ActiveLanguage == FActiveLanguage));
		}
		public TsiLangChangeLanguage(Component AOwner) : base(AOwner)
		{
			FActiveLanguage = 1;
		}

		/// <summary>
		/// Redeclared only to make the inherited links visible in property browsers (Browsable
		/// true); both read and write go to the base property.
		/// </summary>
		[Browsable(true)]
		public new raltaLia.TsiCustomLang siLang
		{
			get
			{
				raltaLia.TsiCustomLang result = default;
				result = base.siLang;
				return result;
			}
			set
			{
				base.siLang = value;
			}
		}
		[Browsable(true)]
		public new raltaLia.TsiLangDispatcher siLangDispatcher
		{
			get
			{
				raltaLia.TsiLangDispatcher result = default;
				result = base.siLangDispatcher;
				return result;
			}
			[param: In]
			set
            {
                base.siLangDispatcher = value;
            }
		}
		[Browsable(true)]
		public Int32 ActiveLanguage
		{
			get
			{
				Int32 result = default;
				result = FActiveLanguage;
				return result;
			}
			[param: In]
			set
			{
				SetActiveLanguage(value);
			}
		}
	}
}
