// Stand-in for VCL.NET's component streaming (Borland.Vcl): the class registry, filers, and a reader of form
// views in Delphi's text form format (`object Name: TClass ... end`), which creates the components, sets their
// published properties, binds event handlers by method name, resolves component references and calls Loaded.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
  public delegate void TStreamProc(TStream Stream);

  public class EReadError : Exception { public EReadError(string Msg) : base(Msg) { } }
  public class EClassNotFound : Exception { public EClassNotFound(string Msg) : base(Msg) { } }

  public class TMemoryStream : TStream
  {
    public TMemoryStream() { FStream = new MemoryStream(); }
    public void Clear() { FStream.SetLength(0); }
  }

  public abstract partial class TFiler
  {
    /// <summary>The ancestor's instance when an inherited form is written; none here.</summary>
    public object Ancestor { get; set; }
    internal string FPending;
    internal byte[] FPendingData;

    /// <summary>A binary property the persistent keeps itself: the reader hands it the property's bytes.</summary>
    public virtual void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
    {
      if (this is TReader && FPending != null && string.Equals(Name, FPending, StringComparison.OrdinalIgnoreCase) && ReadData != null)
      {
        TMemoryStream S = new TMemoryStream();
        S.Write(FPendingData, 0, FPendingData.Length);
        S.Position = 0;
        ReadData(S);
        FPending = null;
      }
    }
  }

  /// <summary>Reads form views in the text form format.</summary>
  public class TViewReader
  {
    readonly string T;
    int P;
    Component Root;
    readonly List<(object Obj, PropertyInfo Prop, string Name)> Fixups = new List<(object, PropertyInfo, string)>();

    TViewReader(string Text, Component Root) { T = Text; this.Root = Root; }

    /// <summary>Reads the view of the form's class (or, failing that, of its nearest ancestor that has one).</summary>
    public static bool ReadView(Component Form)
    {
      // Only the most derived class that has a view is read; the VCL reads each ancestor's form
      // resource in turn, base class first, so an inherited form gets its ancestor's components
      // before its own changes.
      for (Type C = Form.GetType(); C != null && C != typeof(TForm); C = C.BaseType)
      {
        using Stream S = C.Assembly.GetManifestResourceStream(C.Name + ".nfm");
        if (S == null) continue;
        string Text = new StreamReader(S, Encoding.UTF8).ReadToEnd();
        new TViewReader(Text, Form).ReadRoot();
        return true;
      }
      return false;
    }

    /// <summary>Reads one component written by TStream.WriteComponent: into Instance, or into a new component of
    /// the stored class. Returns it and the number of characters read.</summary>
    public static (Component Result, int Length) ReadComponent(string Text, Component Instance)
    {
      TViewReader R = new TViewReader(Text, Instance);
      if (Instance == null)
      {
        int Save = R.P;
        R.Expect("object", "inherited"); string Name = R.Ident(); R.Expect(":");
        ClassReference C = Units.Classes.GetClass(R.Ident()) ?? throw new EClassNotFound($"Class {Name} not found");
        R.Root = TComponentHelper.CreateFromClass(C, null);
        R.P = Save;
      }
      R.ReadRoot();
      return (R.Root, R.P);
    }

    void ReadRoot()
    {
      TComponentHelper.BeginLoading(Root);
      Expect("object", "inherited");
      string RootName = Ident(); Expect(":"); Ident();
      if (string.IsNullOrEmpty(TComponentHelper.get_Name(Root)) && !(Root is TForm)) TComponentHelper.SetName(Root, RootName);
      ReadBody(Root);
      foreach (var (Obj, Prop, Name) in Fixups)
        Prop.SetValue(Obj, TComponentHelper.FindComponent(Root, Name) ?? throw new EReadError($"Invalid property value: {Name}"));
      TComponentHelper.EndLoading(Root);
    }

    void ReadBody(object Obj)
    {
      while (true)
      {
        string W = Peek();
        if (W == "end") { Ident(); return; }
        if (W == "object" || W == "inherited" || W == "inline") ReadChild(Obj);
        else ReadProperty(Obj);
      }
    }

    void ReadChild(object Parent)
    {
      Ident();
      string Name = Ident();
      Expect(":");
      string ClassName = Ident();
      FieldInfo F = Root.GetType().GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
      Type Cls = F != null && F.FieldType.Name == ClassName ? F.FieldType : Units.Classes.FindClass(ClassName, Root.GetType());
      Component C = (Component)Activator.CreateInstance(Cls, new object[] { Root });
      TComponentHelper.BeginLoading(C);
      TComponentHelper.SetName(C, Name);
      if (C is TControl Ctl && Parent is TWinControl W) Ctl.Parent = W;
      else if (C is TContainedAction A && Parent is TCustomActionList L) A.ActionList = L;
      else if (C is TComponent TC && Parent is Component PC) TC.SetParentComponent(PC);
      F?.SetValue(Root, C);
      ReadBody(C);
    }

    void ReadProperty(object Obj)
    {
      string Path = Ident();
      while (Peek() == ".") { Expect("."); Path += "." + Ident(); }
      Expect("=");
      string[] Parts = Path.Split('.');
      for (int I = 0; I < Parts.Length - 1; I++)
      {
        if (Obj is TStrings && Parts[I + 1] == "Strings") break;
        Obj = Prop(Obj, Parts[I]).GetValue(Obj);
      }
      string Last = Parts[Parts.Length - 1];
      if (Obj is TStrings Lines && Last == "Strings") { Lines.Clear(); foreach (object V in ReadList()) Lines.Add((string)V); return; }
      if (Peek() == "{")
      {
        // a binary property the object defines itself: the filer hands it the bytes
        TReader R = new TReader { FPending = Last, FPendingData = ReadBinary() };
        (Obj as IVclPersistent)?.DefineProperties(R);
        if (R.FPending != null) throw new EReadError($"Error reading {Path}: property does not exist");
        return;
      }
      PropertyInfo P = Prop(Obj, Last);
      if (Peek() == "<") { ReadCollection((TCollection)P.GetValue(Obj)); return; }
      if (Peek() == "(") { TStrings S = (TStrings)P.GetValue(Obj); S.Clear(); foreach (object V in ReadList()) S.Add((string)V); return; }
      Assign(Obj, P, ReadValue());
    }

    static PropertyInfo Prop(object Obj, string Name) =>
      (PropertyInfo)Units.TypInfo.GetPropInfo(Obj.GetType(), Name) ?? throw new EReadError($"Error reading {Obj.GetType().Name}.{Name}: property does not exist");

    void Assign(object Obj, PropertyInfo P, object V)
    {
      Type PT = P.PropertyType;
      object Value;
      if (V is string[] SetNames) Value = Enum.ToObject(PT, SetNames.Aggregate(0L, (A, N) => A | Convert.ToInt64(Enum.Parse(PT, N, true))));
      else if (V is IdentValue I)
      {
        if (PT == typeof(bool)) Value = string.Equals(I.Name, "True", StringComparison.OrdinalIgnoreCase);
        else if (PT.IsEnum) Value = Enum.Parse(PT, I.Name, true);
        else if (typeof(Delegate).IsAssignableFrom(PT))
          Value = Delegate.CreateDelegate(PT, Root, I.Name, true, true);
        else if (typeof(Component).IsAssignableFrom(PT)) { Fixups.Add((Obj, P, I.Name)); return; }
        else throw new EReadError($"Invalid property value: {I.Name}");
      }
      else if (PT == typeof(AnsiString)) Value = new AnsiString((string)V);
      else if (PT == typeof(char)) Value = ((string)V)[0];
      else if (PT.IsEnum) Value = Enum.ToObject(PT, V);
      else if (PT.GetMethod("op_Implicit", new[] { V.GetType() }) is MethodInfo Conv && Conv.ReturnType == PT) Value = Conv.Invoke(null, new[] { V });
      else Value = Convert.ChangeType(V, PT, CultureInfo.InvariantCulture);
      P.SetValue(Obj, Value);
    }

    void ReadCollection(TCollection C)
    {
      Expect("<");
      C.Clear();
      while (Peek() != ">")
      {
        Expect("item");
        ReadBody(C.Add());
      }
      Expect(">");
    }

    List<object> ReadList()
    {
      Expect("(");
      List<object> L = new List<object>();
      while (Peek() != ")") L.Add(ReadValue());
      Expect(")");
      return L;
    }

    byte[] ReadBinary()
    {
      Expect("{");
      int End = T.IndexOf('}', P);
      string Hex = new string(T.Substring(P, End - P).Where(Uri.IsHexDigit).ToArray());
      P = End + 1;
      return Convert.FromHexString(Hex);
    }

    sealed class IdentValue { public string Name; }

    object ReadValue()
    {
      SkipBlanks();
      char C = T[P];
      if (C == '\'' || C == '#')
      {
        StringBuilder B = new StringBuilder();
        // quoted runs and #n codes with nothing between them make one string, as do strings joined by '+'
        while (true)
        {
          if (P < T.Length && T[P] == '\'')
          {
            P++;
            while (true)
            {
              if (T[P] == '\'') { if (P + 1 < T.Length && T[P + 1] == '\'') { B.Append('\''); P += 2; continue; } P++; break; }
              B.Append(T[P++]);
            }
          }
          else if (P < T.Length && T[P] == '#')
          {
            P++;
            int S = P;
            while (char.IsDigit(T[P])) P++;
            B.Append((char)int.Parse(T.Substring(S, P - S)));
          }
          else
          {
            int Save = P;
            SkipBlanks();
            if (P < T.Length && T[P] == '+') { P++; SkipBlanks(); }
            else { P = Save; break; }
          }
        }
        return B.ToString();
      }
      if (C == '[')
      {
        P++;
        List<string> Names = new List<string>();
        while (Peek() != "]") { Names.Add(Ident()); if (Peek() == ",") Expect(","); }
        Expect("]");
        return Names.ToArray();
      }
      if (C == '-' || C == '$' || char.IsDigit(C))
      {
        int S = P++;
        while (P < T.Length && (char.IsLetterOrDigit(T[P]) || T[P] == '.')) P++;
        string N = T.Substring(S, P - S);
        if (N.StartsWith("$")) return int.Parse(N.Substring(1), NumberStyles.HexNumber);
        if (N.Contains('.')) return double.Parse(N, CultureInfo.InvariantCulture);
        return int.Parse(N, CultureInfo.InvariantCulture);
      }
      string Id = Ident();
      while (Peek() == ".") { Expect("."); Id += "." + Ident(); }
      return new IdentValue { Name = Id };
    }

    void SkipBlanks()
    {
      while (P < T.Length && char.IsWhiteSpace(T[P])) P++;
    }

    string Peek()
    {
      int Save = P;
      string W = Token();
      P = Save;
      return W;
    }

    string Token()
    {
      SkipBlanks();
      if (P >= T.Length) throw new EReadError("Unexpected end of view");
      int S = P;
      if (char.IsLetter(T[P]) || T[P] == '_') { while (P < T.Length && (char.IsLetterOrDigit(T[P]) || T[P] == '_')) P++; }
      else P++;
      return T.Substring(S, P - S);
    }

    string Ident() => Token();

    void Expect(params string[] Words)
    {
      string W = Token();
      if (!Words.Any(X => string.Equals(X, W, StringComparison.OrdinalIgnoreCase)))
        throw new EReadError($"'{Words[0]}' expected but '{W}' found");
    }
  }
}

namespace Borland.Vcl
{
  /// <summary>The filer that collects the binary properties a persistent defines when it is written.</summary>
  public partial class TWriter
  {
    internal readonly List<(string Name, byte[] Data)> Binary = new List<(string, byte[])>();

    public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
    {
      if (!HasData || WriteData == null) return;
      TMemoryStream S = new TMemoryStream();
      WriteData(S);
      S.Position = 0;
      Binary.Add((Name, S.ReadRest()));
    }
  }

  /// <summary>Writes a component in the text form format: its stored published properties, its binary properties,
  /// and the components it owns.</summary>
  public static class TViewWriter
  {
    public static string Write(Component Instance)
    {
      StringBuilder B = new StringBuilder();
      WriteObject(B, Instance, "", Instance);
      return B.ToString();
    }

    static void WriteObject(StringBuilder B, Component C, string Indent, Component Root)
    {
      B.Append(Indent).Append("object ").Append(TComponentHelper.get_Name(C)).Append(": ").Append(C.GetType().Name).Append('\n');
      WriteProperties(B, C, "", Indent + "  ", Root);
      // Components owned by the root are written one level under it in ownership order; the VCL
      // instead nests each control inside its parent control's object block.
      if (C == Root || TComponentHelper.get_Owner(C) == Root)
        for (int I = 0; I < TComponentHelper.get_ComponentCount(C); I++)
          WriteObject(B, TComponentHelper.get_Components(C, I), Indent + "  ", Root);
      B.Append(Indent).Append("end\n");
    }

    static bool Stored(object Obj, PropertyInfo P)
    {
      MethodInfo S = Obj.GetType().GetMethod("stored_" + P.Name, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
      return S == null || (bool)S.Invoke(Obj, null);
    }

    static void WriteProperties(StringBuilder B, object Obj, string Path, string Indent, Component Root)
    {
      foreach (PropertyInfo P in Units.TypInfo.GetPropList(Obj.GetType(), Units.TypInfo.tkProperties, false).Cast<PropertyInfo>())
      {
        // Every stored property is written, even at its default value; the VCL writer leaves out a
        // property whose value equals its declared default.
        if (P.Name == "Name" || !Stored(Obj, P) || P.DeclaringType == typeof(TCollectionItem)) continue;  // its members are public, not published
        object V = P.GetValue(Obj);
        string N = Path + P.Name;
        bool Settable = P.SetMethod != null && P.SetMethod.IsPublic;
        if (V is TStrings L)
        {
          B.Append(Indent).Append(N).Append(".Strings = (");
          for (int I = 0; I < L.Count; I++) B.Append('\n').Append(Indent).Append("  ").Append(Quote(L[I]));
          B.Append(")\n");
        }
        else if (V is TCollection Coll)
        {
          B.Append(Indent).Append(N).Append(" = <");
          for (int I = 0; I < Coll.Count; I++)
          {
            B.Append('\n').Append(Indent).Append("  item\n");
            WriteProperties(B, Coll.get_Items(I), "", Indent + "    ", Root);
            B.Append(Indent).Append("  end");
          }
          B.Append(">\n");
        }
        else if (V is Component Ref)
        {
          if (Settable && (TComponentHelper.get_Owner(Ref) == Root || TComponentHelper.get_Owner(Ref) == TComponentHelper.get_Owner(Root)))
            B.Append(Indent).Append(N).Append(" = ").Append(TComponentHelper.get_Name(Ref)).Append('\n');
        }
        else if (V is MarshalByRefObject Sub)
          WriteProperties(B, Sub, N + ".", Indent, Root);
        else if (Settable && V != null && !(V is Delegate))
        {
          string Text = V switch
          {
            string S => Quote(S),
            AnsiString A => Quote(A.ToString()),
            char Ch => Quote(Ch.ToString()),
            bool Bo => Bo ? "True" : "False",
            Enum E when E.GetType().IsDefined(typeof(FlagsAttribute), false) =>
              "[" + string.Join(", ", Enum.GetValues(E.GetType()).Cast<Enum>().Where(F => Convert.ToInt64(F) != 0 && E.HasFlag(F)).Select(F => F.ToString())) + "]",
            Enum E => Enum.IsDefined(E.GetType(), E) ? E.ToString() : Convert.ToInt64(E).ToString(CultureInfo.InvariantCulture),
            double D => D.ToString("0.0###############", CultureInfo.InvariantCulture),
            IConvertible I => Convert.ToInt64(I).ToString(CultureInfo.InvariantCulture),
            _ => null
          };
          if (Text != null) B.Append(Indent).Append(N).Append(" = ").Append(Text).Append('\n');
        }
      }
      if (Obj is IVclPersistent Pers)
      {
        TWriter W = new TWriter();
        Pers.DefineProperties(W);
        foreach (var (Name, Data) in W.Binary)
          B.Append(Indent).Append(Path).Append(Name).Append(" = {").Append(Convert.ToHexString(Data)).Append("}\n");
      }
    }

    /// <summary>A string as the text form writes it: quoted runs, with #n for control characters and quotes doubled.</summary>
    static string Quote(string S)
    {
      if (S.Length == 0) return "''";
      StringBuilder B = new StringBuilder();
      bool InQuote = false;
      foreach (char C in S)
      {
        if (C < ' ') { if (InQuote) { B.Append('\''); InQuote = false; } B.Append('#').Append((int)C); }
        else { if (!InQuote) { B.Append('\''); InQuote = true; } B.Append(C == '\'' ? "''" : C.ToString()); }
      }
      if (InQuote) B.Append('\'');
      return B.ToString();
    }
  }
}

namespace Borland.Vcl.Units
{
  public sealed partial class Classes
  {
    static readonly Dictionary<string, ClassReference> Registered = new Dictionary<string, ClassReference>(StringComparer.OrdinalIgnoreCase);

    public static void RegisterClass(ClassReference AClass)
    {
      lock (Registered) Registered[AClass.InstanceType.Name] = AClass;
    }

    /// <summary>The registered class of that name, or null.</summary>
    public static ClassReference GetClass(string ClassName)
    {
      lock (Registered) return Registered.TryGetValue(ClassName ?? "", out ClassReference C) ? C : null;
    }

    /// <summary>A component class by name: registered, or one of the stand-in's own or of the view owner's assembly.</summary>
    internal static Type FindClass(string ClassName, Type Owner)
    {
      ClassReference C = GetClass(ClassName);
      if (C != null) return C.InstanceType;
      foreach (Assembly A in new[] { typeof(TComponent).Assembly, Owner.Assembly }.Distinct())
        foreach (Type T in A.GetTypes())
          if (T.Name == ClassName && typeof(Component).IsAssignableFrom(T) && !T.IsAbstract) return T;
      throw new EClassNotFound($"Class {ClassName} not found");
    }
  }
}
