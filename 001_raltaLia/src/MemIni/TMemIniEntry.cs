/*
 * Keeps a list of key/value pairs in FKeys, a string list sorted by key that also accepts
 * duplicate keys. Each key string carries a TMemIniValue object that holds its value. Add, and
 * Assign from a TStrings source, take text such as "key=value" and split it at the first '='.
 * Reads, writes, Delete and Find all work by position in the sorted order, so an Add can shift the
 * positions of keys already in the list. Clear frees the attached value objects and then empties
 * the list, and Dispose runs Clear before freeing the list itself. The remaining members pass the
 * VCL persistence and class-reference calls on to TPersistentHelper and TObjectHelper.
 */
namespace MemIni
{
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using MemIni.Units;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TUnitName("MemIni")]
    public partial class TMemIniEntry : MarshalByRefObject, IDisposable, IVclPersistent
    {
        /// <summary>
        /// Duplicate keys each count, so this counts stored pairs, not distinct keys.
        /// </summary>
        internal int GetStringCount()
        {
            int count = this.FKeys.Count;
            return count;
        }

        internal string getKey(int I)
        {
            string str = this.FKeys.get_Strings(I);
            return str;
        }

        internal string GetValue(int I)
        {
            // Reads the text held by the TMemIniValue object attached to the key at position I.
            string str = (this.FKeys.get_Objects(I) as TMemIniValue).Value;
            return str;
        }
        internal void SetValue(int I, string S)
        {
            (this.FKeys.get_Objects(I) as TMemIniValue).Value = S;
        }

        /// <summary>
        /// Rebuilds the line that Add parses, for example key "Width" and value "10" give
        /// "Width=10". A value that itself contains '=' comes back unchanged, because the parser
        /// splits only at the first '='.
        /// </summary>
        internal string getEntry(int I)
        {
            string str = this.getKey(I) + "=" + this.GetValue(I);
            return str;
        }

        /// <summary>
        /// AnsiPos gives the 1-based position of the first '=', or 0 if there is none. For
        /// "Color=Red=1" it gives 6, so Key is "Color" and Value is "Red=1". For "=x" the key is
        /// empty and the value is "x". Text with no '=' becomes a key with an empty value.
        /// </summary>
        internal void divideKeyValue([In] string S, ref string Key, ref string Value)
        {
            int num = SysUtils.AnsiPos("=", S);
            if (num > 0)
            {
                Key = Borland.Delphi.Units.System.Copy(S, 1, num - 1);
                // A count of 0x7fffffff copies everything after the '=' to the end of the string.
                Value = Borland.Delphi.Units.System.Copy(S, num + 1, 0x7fffffff);
            }
            else
            {
                Key = S;
                Value = "";
            }
        }

        /// <summary>
        /// Sorting keeps the keys ordered so that Find can search them. With dupAccept, Add never
        /// rejects a key that is already present and stores a second pair instead.
        /// </summary>
        public TMemIniEntry()
        {
            TPersistentHelper.Create(this);
            this.FKeys = new TStringList();
            this.FKeys.Sorted = true;
            this.FKeys.Duplicates = TDuplicates.dupAccept;
        }

        /// <summary>
        /// The Disposed_ flag makes a second call do nothing. Clear runs first because it frees the
        /// value objects, which it reads out of the list before the list is freed.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                if (this.FKeys != null)
                {
                    this.Clear();
                }
                this.FKeys.Free();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Returns the position where the sorted list inserted the key, which is not necessarily
        /// the end. The new TMemIniValue stays attached to that key until Clear frees it.
        /// </summary>
        public int Add([In] string Key, [In] string Value)
        {
            TMemIniValue obj2 = new TMemIniValue {
                Value = Value
            };
            int num = this.FKeys.AddObject(Key, obj2);
            return num;
        }

        /// <summary>
        /// Splits the text with divideKeyValue, so "a=b" adds key "a" with value "b".
        /// </summary>
        public int Add([In] string KeyValue)
        {
            string key = null;
            string str2 = null;
            this.divideKeyValue(KeyValue, ref key, ref str2);
            int index = this.Add(key, str2);
            return index;
        }

        /// <summary>
        /// A TStrings source replaces the current contents, and each of its lines is parsed as
        /// key=value. BeginUpdate and EndUpdate sit in try/finally, so the update count is restored
        /// even if an Add throws. Any other source goes to TPersistentHelper.Assign.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TStrings)
            {
                TStringList fKeys = this.FKeys;
                fKeys.BeginUpdate();
                try
                {
                    int num3;
                    fKeys.Clear();
                    int num = 0;
                    // An empty source gives num2 = -1, so the loop body never runs.
                    int num2 = (Source as TStrings).Count - 1;
                    if (num <= num2)
                    {
                        do
                        {
                            num3 = num;
                            this.Add((Source as TStrings).get_Strings(num3));
                            num++;
                        }
                        while (num3 != num2);
                    }
                }
                finally
                {
                    fKeys.EndUpdate();
                }
            }
            else
            {
                TPersistentHelper.Assign(this, Source);
            }
        }

        /// <summary>
        /// Frees each attached value object by index, then removes all keys. An empty list skips
        /// the loop because num4 is -1.
        /// </summary>
        public void Clear()
        {
            int num;
            int num2;
            int num3 = 0;
            int num4 = this.FKeys.Count - 1;
            if (num3 <= num4)
            {
                do
                {
                    num = num3;
                    num2 = num;
                    TObjectHelper.Free(this.FKeys.get_Objects(num2));
                    num3++;
                }
                while (num != num4);
            }
            this.FKeys.Clear();
        }

        /// <summary>
        /// Removes the pair at position I, and every later position moves down by one.
        /// </summary>
        public void Delete(int I)
        {
            this.FKeys.Delete(I);
        }

        /// <summary>
        /// Searches the sorted key list. On success Index receives the key's position.
        /// </summary>
        public bool Find([In] string S, ref int Index)
        {
            bool flag = this.FKeys.Find(S, ref Index);
            return flag;
        }

        [Browsable(false)]
        public int Count
        {
            get
            {
                int stringCount = this.GetStringCount();
                return stringCount;
            }
        }

        /// <summary>
        /// The IndexerName makes this read-only key indexer appear as "Keys" to other .NET
        /// languages.
        /// </summary>
        [Browsable(false), IndexerName("Keys")]
        public string this[int I]
        {
            get
            {
                string str = this.getKey(I);
                return str;
            }
        }
        
        [SpecialName]
        public string get_Values(int I)
        {
            string str = this.GetValue(I);
            return str;
        }

        /// <summary>
        /// Replaces only the text inside the existing value object, so the key and its position
        /// stay the same.
        /// </summary>
        [SpecialName]
        public void set_Values(int I, string S)
        {
            this.SetValue(I, S);
        }

        [SpecialName]
        public string get_Entries(int I)
        {
            string str = this.getEntry(I);
            return str;
        }

        /// <summary>
        /// Hands out the internal list itself, so changes made through it alter this entry directly
        /// and skip the parsing that Add does.
        /// </summary>
        [Browsable(false)]
        public TStringList StringList
        {
            get
            {
                TStringList fKeys = this.FKeys;
                
                return fKeys;
            }
        }

        /// <summary>
        /// This method and the persistence members after it pass each call to TPersistentHelper
        /// with this instance.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IVclPersistent.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }

        void IVclPersistent.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }

        MarshalByRefObject IVclPersistent.GetOwner()
        {
            return this.GetOwner();
        }

        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The class reference for TMemIniEntry. Its static constructor builds the single Instance
        /// and forces TMemIniEntry's own static constructor to run, and CreateInstance builds an
        /// entry with the parameterless constructor.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class TMemIniEntryClass : ClassReference
        {
            public TMemIniEntryClass()
            {
                this.FInstanceTypeHandle = typeof(TMemIniEntry).TypeHandle;
            }

            static TMemIniEntryClass()
            {
                Instance = new TMemIniEntryClass();
                RuntimeHelpers.RunClassConstructor(typeof(TMemIniEntry).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                object obj2 = new TMemIniEntry();
                return obj2;
            }
        }

        /// <summary>
        /// These static methods take the class reference as Self and pass the call to
        /// TObjectHelper.
        /// </summary>
        [TMethod(4)]
        public static string ClassName(TMemIniEntryClass Self)
        {
            string str = TObjectHelper.ClassName(Self);
            return str;
        }

        [TMethod(4)]
        public static bool ClassNameIs(TMemIniEntryClass Self, [In] string Name)
        {
            bool flag = TObjectHelper.ClassNameIs(Self, Name);
            return flag;
        }

        [TMethod(4)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(TMemIniEntryClass Self)
        {
            ClassReference kaa = TObjectHelper.ClassParent(Self);
            return kaa;
        }

        [TMethod(4)]
        public static Type ClassInfo(TMemIniEntryClass Self)
        {
            Type type = TObjectHelper.ClassInfo(Self);
            return type;
        }

        [TMethod(4)]
        public static bool InheritsFrom(TMemIniEntryClass Self, ClassReference AClass)
        {
            bool flag = TObjectHelper.InheritsFrom(Self, AClass);
            return flag;
        }

        [TMethod(4)]
        public static MemberInfo MethodAddress(TMemIniEntryClass Self, [In] string AName)
        {
            MemberInfo info = TObjectHelper.MethodAddress(Self, AName);
            return info;
        }

        [TMethod(4)]
        public static string MethodName(TMemIniEntryClass Self, MemberInfo ACode)
        {
            string str = TObjectHelper.MethodName(Self, ACode);
            return str;
        }

        public object FieldAddress([In] string AName)
        {
            object obj2 = TObjectHelper.FieldAddress(this, AName);
            return obj2;
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the MemIni unit's class constructor, so that unit is initialized before
        /// TMemIniEntry is first used.
        /// </summary>
        static TMemIniEntry()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Units.MemIni).TypeHandle);
        }
    }
}
