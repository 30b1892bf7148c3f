using System;

using Borland.Vcl;

namespace raltaLia
{
    /// <summary>
    /// Holds options to change translation text in runtime test mode
    /// </summary>
    public partial class TTestModeInfo : MarshalByRefObject, Borland.Vcl.IVclPersistent
    {
        internal bool FActive;
        internal TTestModeKind FKind;
        internal int FExpandWidthPercent, FExpandCharsPercent;
        internal char FPaddingChar;

        // Constructor
        public TTestModeInfo()
            :
            base()
        {
            // Hands this instance to the VCL persistence helper first; the field defaults below
            // are set after that setup.
            Borland.Vcl.TPersistentHelper.Create(this);
            // Test mode starts off, so translations come back unchanged until Active is set.
            FActive = false;
            // The padding char and both percentages start at the values named in their
            // DefaultValue attributes ('*' and 100), so the designer treats only other values as
            // changed.
            FPaddingChar = '*';
            FExpandCharsPercent = 100;
            FExpandWidthPercent = 100;
            // A new object starts with the tmkExpandWidth kind.
            FKind = raltaLia.TTestModeKind.tmkExpandWidth;
        }

        /// <summary>
        /// Gets or sets is active or not
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue((short)0)]
        public bool Active
        {
            get
            {
                bool result = FActive;
                return result;
            }
            set
            {
                FActive = value;
            }
        }

        /// <summary>
        /// Gets or sets test mode kind
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue((short)0)]
        public TTestModeKind Kind
        {
            get
            {
                TTestModeKind result = FKind;
                return result;
            }
            set
            {
                FKind = value;
            }
        }

        /// <summary>
        /// Gets or sets word width expand percent value
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue(100)]
        public int ExpandWidthPercent
        {
            get
            {
                int result = FExpandWidthPercent;
                return result;
            }
            set
            {
                FExpandWidthPercent = value;
            }
        }

        /// <summary>
        /// Gets or sets chars length expand percent value
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue(100)]
        public int ExpandCharsPercent
        {
            get
            {
                int result = FExpandCharsPercent;
                return result;
            }
            set
            {
                FExpandCharsPercent = value;
            }
        }

        /// <summary>
        /// Gets or sets padding char
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue('*')]
        public char PaddingChar
        {
            get
            {
                char result = FPaddingChar;
                return result;
            }
            set
            {
                FPaddingChar = value;
            }
        }

        // Assigns this object to the destination
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            // Copying to another object is left to the VCL persistence helper.
            Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
        }

        /// <summary>
        /// The explicit interface members forward to the protected virtual methods, so an override
        /// in a subclass is also reached through the interface.
        /// </summary>
        void Borland.Vcl.IVclPersistent.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        // Defines non-published properties for streaming
        protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
        {
            // Streaming of extra properties is left to the VCL persistence helper; a subclass can
            // override this to add its own.
            Borland.Vcl.TPersistentHelper.DefineProperties(this, Filer);
        }

        void Borland.Vcl.IVclPersistent.DefineProperties(Borland.Vcl.TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        // Returns the owner of this object
        protected internal virtual MarshalByRefObject GetOwner()
        {
            // The owner is whatever the VCL persistence helper reports for this instance.
            return Borland.Vcl.TPersistentHelper.GetOwner(this);
        }

        MarshalByRefObject Borland.Vcl.IVclPersistent.GetOwner()
        {
            return this.GetOwner();
        }

        // Copies the contents of another object
        public virtual void Assign(MarshalByRefObject Source)
        {
            Borland.Vcl.TPersistentHelper.Assign(this, Source);
        }

        // Returns the name path of this object
        public virtual string GetNamePath()
        {
            return Borland.Vcl.TPersistentHelper.GetNamePath(this);
        }

        // Returns the root designer
        public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
        {
            return Borland.Vcl.TPersistentHelper.GetRootDesigner(this);
        }

        // Releases this object
        public void Free()
        {
            // Releasing goes through the Delphi RTL helper, not through IDisposable.
            Borland.Delphi.TObjectHelper.Free(this);
        }

        // Returns the class reference of this object
        public Borland.Delphi.ClassReference ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// These static members take the metaclass as Self, in the manner of Delphi class methods,
        /// and each one delegates to TObjectHelper.
        /// </summary>
        public static string ClassName(TestModeInfoClassRef Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(TestModeInfoClassRef Self, string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }

        public static Borland.Delphi.ClassReference ClassParent(TestModeInfoClassRef Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(TestModeInfoClassRef Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(TestModeInfoClassRef Self, Borland.Delphi.ClassReference AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static global::System.Reflection.MemberInfo MethodAddress(TestModeInfoClassRef Self, string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(TestModeInfoClassRef Self, global::System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress(string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        static TTestModeInfo()
        {
            // Runs the unit's class constructor first, so unit-level initialization is done before
            // any TTestModeInfo is used.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
        }

        /// <summary>
        /// Interface between meta-class and managed-class for the class 'TTestModeInfo'.
        /// </summary>
        [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [global::System.CLSCompliantAttribute(false)]
        public partial class TestModeInfoClassRef
            : Borland.Delphi.ClassReference
        {
            public static TestModeInfoClassRef Instance;
            /// <summary>
            /// Initializes a new instance of the 'TestModeInfoClassRef' class.
            /// </summary>
            public TestModeInfoClassRef()
            {
                // Ties this metaclass to the TTestModeInfo type, so class-reference helpers
                // resolve to it.
                this.FInstanceTypeHandle = typeof(TTestModeInfo).TypeHandle;
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            static TestModeInfoClassRef()
            {
                // The single metaclass instance is stored in Instance before the TTestModeInfo class
                // constructor runs, so it already exists while that constructor runs.
                TTestModeInfo.TestModeInfoClassRef.Instance = new raltaLia.TTestModeInfo.TestModeInfoClassRef();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTestModeInfo).TypeHandle);
            }

            /// <summary>
            /// Creates a new instance of the 'TTestModeInfo' class.
            /// </summary>
            public virtual object CreateInstance()
            {
                // New instances come from the parameterless constructor, so they carry the
                // defaults set there.
                object result = new raltaLia.TTestModeInfo();
                return result;
            }
        } // End of class 'TestModeInfoClassRef'
    }
}
