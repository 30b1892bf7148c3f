/*
 * Holds the test-mode settings of a language dispatcher: whether test mode is on, which kind it
 * uses, a width percentage, a character percentage and a padding character. The constructor sets
 * their defaults. In the shown code only Active is read, by TsiStringsCollection.ApplyTestMode, to
 * decide whether an empty translation is replaced by a generated test string. Copying, streaming,
 * owner lookup, naming and class-identity calls are all forwarded to TPersistentHelper and
 * TObjectHelper. The nested meta class lets instances be created through a class reference.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TTestModeInfo : System.MarshalByRefObject, IVclPersistent
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class TTestModeInfoMeta : ClassReference
		{
			/// <summary>
			/// Ties this class reference to TTestModeInfo's runtime type, so helper calls that
			/// receive the reference resolve to this type.
			/// </summary>
			public TTestModeInfoMeta() : base()
			{
				FInstanceTypeHandle  = typeof(TTestModeInfo).TypeHandle;
			}
			
			/// <summary>
			/// Assigns the shared Instance before forcing TTestModeInfo's class constructor, so
			/// Instance is already set while that constructor runs.
			/// </summary>
			static TTestModeInfoMeta()
			{
				Instance = new TTestModeInfo.TTestModeInfoMeta();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTestModeInfo).TypeHandle);
			}
			
			/// <summary>
			/// Factory used through the class reference; it calls the parameterless constructor, so
			/// the new object starts with the default settings.
			/// </summary>
			public virtual System.Object CreateInstance()
			{
				System.Object Result = (new TTestModeInfo());
				return Result;
			}
		}
		
		
		/// <summary>
		/// Defaults are inactive, expand-width kind, both percentages at 100 and '*' as padding;
		/// the percentage and padding defaults match their DefaultValue attributes.
		/// </summary>
		public TTestModeInfo() : base()
		{
			TPersistentHelper.Create(this);
			FActive = false;
			FPaddingChar = '*';
			FExpandCharsPercent = 100;
			FExpandWidthPercent = 100;
			FKind = TTestModeKind.tmkExpandWidth;
		}
		
		/// <summary>
		/// Read by ApplyTestMode: empty translations are replaced with test strings only while this
		/// is true.
		/// </summary>
		[Browsable(true)] [DefaultValue((short)0)]
		public System.Boolean Active
		{
			get
			{
				System.Boolean Result =  FActive;
				return Result;
			}
			
			set
			{
				FActive = value;
			}
		}
		
		[Browsable(true)] [DefaultValue((short)0)]
		public TTestModeKind Kind
		{
			get
			{
				TTestModeKind Result =  FKind;
				return Result;
			}
			
			set
			{
				FKind = value;
			}
		}
		
		/// <summary>
		/// Both percentage setters store the value as given, with no range check.
		/// </summary>
		[Browsable(true)] [DefaultValue(100)]
		public System.Int32 ExpandWidthPercent
		{
			get
			{
				System.Int32 Result =  FExpandWidthPercent;
				return Result;
			}
			
			set
			{
				FExpandWidthPercent = value;
			}
		}
		
		[Browsable(true)] [DefaultValue(100)]
		public System.Int32 ExpandCharsPercent
		{
			get
			{
				System.Int32 Result =  FExpandCharsPercent;
				return Result;
			}
			
			set
			{
				FExpandCharsPercent = value;
			}
		}
		
		[Browsable(true)] [DefaultValue('*')]
		public System.Char PaddingChar
		{
			get
			{
				System.Char Result =  FPaddingChar;
				return Result;
			}
			
			set
			{
				FPaddingChar = value;
			}
		}
		
		/// <summary>
		/// The explicit IVclPersistent members forward to these virtual methods, so an override in
		/// a subclass is also reached through the interface.
		/// </summary>
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		
		void IVclPersistent.AssignTo(System.MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}
		
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}
		
		void IVclPersistent.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}
		
		/// <summary>
		/// The owner is obtained from the helper rather than from a field of this class.
		/// </summary>
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			System.MarshalByRefObject Result = null;
			Result  = TPersistentHelper.GetOwner(this);
			return Result;
		}
		
		System.MarshalByRefObject IVclPersistent.GetOwner()
		{
			System.MarshalByRefObject Result = null;
			Result  = GetOwner();
			return Result;
		}
		
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual System.String GetNamePath()
		{
			System.String Result = null;
			Result  = TPersistentHelper.GetNamePath(this);
			return Result;
		}
		
		public virtual IDesignerNotify GetRootDesigner()
		{
			IDesignerNotify Result = null;
			Result  = TPersistentHelper.GetRootDesigner(this);
			return Result;
		}
		
		/// <summary>
		/// Release and class-identity queries go to TObjectHelper; the static forms take the meta
		/// object as Self in place of an instance.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			ClassReference Result = null;
			Result  = TObjectHelper.ClassType(this);
			return Result;
		}
		
		[TMethod(4u)]
		public static System.String ClassName(TTestModeInfoMeta Self)
		{
			System.String Result = null;
			Result  = TObjectHelper.ClassName(Self);
			return Result;
		}
		
		[TMethod(4u)]
		public static System.Boolean ClassNameIs(TTestModeInfoMeta Self, [In] System.String Name)
		{
			System.Boolean Result =  TObjectHelper.ClassNameIs(Self, Name);
			return Result;
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(TTestModeInfoMeta Self)
		{
			ClassReference Result = null;
			Result  = TObjectHelper.ClassParent(Self);
			return Result;
		}
		
		[TMethod(4u)]
		public static System.Type ClassInfo(TTestModeInfoMeta Self)
		{
			System.Type Result = null;
			Result  = TObjectHelper.ClassInfo(Self);
			return Result;
		}
		
		[TMethod(4u)]
		public static System.Boolean InheritsFrom(TTestModeInfoMeta Self, ClassReference AClass)
		{
			System.Boolean Result =  TObjectHelper.InheritsFrom(Self, AClass);
			return Result;
		}
		
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(TTestModeInfoMeta Self, [In] System.String AName)
		{
			System.Reflection.MemberInfo Result = null;
			Result  = TObjectHelper.MethodAddress(Self, AName);
			return Result;
		}
		
		[TMethod(4u)]
		public static System.String MethodName(TTestModeInfoMeta Self, System.Reflection.MemberInfo ACode)
		{
			System.String Result = null;
			Result  = TObjectHelper.MethodName(Self, ACode);
			return Result;
		}
		
		/// <summary>
		/// Name-based field lookup and message dispatch also go through TObjectHelper.
		/// </summary>
		public System.Object FieldAddress([In] System.String AName)
		{
			System.Object Result = null;
			Result  = TObjectHelper.FieldAddress(this, AName);
			return Result;
		}
		
		public void Dispatch(ref System.Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
