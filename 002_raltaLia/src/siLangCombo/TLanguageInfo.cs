// siLangCombo.TLanguageInfo, moved unchanged out of siTransEditor/siTransEditor.cs (the editor's file); its
// class reference LanguageInfoFactory (missing there) is added at its end.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia;
using raltaLia.Units;

namespace siLangCombo
{
	[TUnitName("siLangCombo")]
	public partial class TLanguageInfo : TCollectionItem
	{
		internal TFontCharset FFontCharset;
		internal string FFontName;
		internal TBitmap FFlagImage;
		internal string FLanguageName;
		public object siLangCombo;

		/// <summary>
		/// Assign copies the picture, so the caller keeps ownership of Value. This setter always
		/// repaints, even if the image is the same.
		/// </summary>
		internal void SetFlagImage([In] TBitmap Value)
		{
			FFlagImage.Assign(Value);
			if (siLangCombo != null) {
				(siLangCombo as TsiLangCombo/*FI:ANW*/).Repaint();
			}
		}
		/// <summary>
		/// A repaint happens only when the charset actually changes.
		/// </summary>
		internal void SetFontCharset([In] TFontCharset Value)
		{
			if (FFontCharset != Value) {
				FFontCharset = Value;
				if (siLangCombo != null) {
					(siLangCombo as TsiLangCombo/*FI:ANW*/).Repaint();
				}
			}
		}
		/// <summary>
		/// A repaint happens only when the name actually differs.
		/// </summary>
		internal void SetFontName([In] string Value)
		{
			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(FFontName, Value) != 0) {
				FFontName = Value;
				if (siLangCombo != null) {
					(siLangCombo as TsiLangCombo/*FI:ANW*/).Repaint();
				}
			}
		}
		internal void SetLanguageName([In] string Value)
		{
			FLanguageName = Value;
		}

		static TLanguageInfo() { RuntimeHelpers.RunClassConstructor(typeof(global::siLangCombo.Units.siLangCombo).TypeHandle); }
		/// <summary>
		/// Without a collection, or when the collection's owner is not a TsiLangCombo, siLangCombo
		/// stays null and the setters skip repainting.
		/// </summary>
		public TLanguageInfo(TCollection Collection) : base(Collection)
		{
			if (Collection != null) {
				siLangCombo = (Collection as TLanguageInfos/*FI:ANW*/).FOwner as TsiLangCombo;
			} else {
				siLangCombo = null;
			}
			// Each item owns its own bitmap, which Destroy frees.
			FFlagImage = new TBitmap();
			FFontCharset = (TFontCharset)Windows.DEFAULT_CHARSET;
			FFontName = "Tahoma";
		}
		public override void Destroy()
		{
			// The Disposed_ flag makes a second Destroy do nothing, so the bitmap is never freed
			// twice.
			if (!Disposed_) {
				FFlagImage.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		[Browsable(true)]
		public string FontName { get {
			string Result = FFontName;
			return Result;
		} [param: In]set {
			SetFontName(value);
		} }
		
		[Browsable(true)]
		public TFontCharset FontCharset { get {
			TFontCharset Result = FFontCharset;
			return Result;
		} [param: In]set {
			SetFontCharset(value);
		} }
		
		[Browsable(true)]
		public TBitmap FlagImage { get {
			TBitmap Result = FFlagImage;
			return Result;
		} [param: In]set {
			SetFlagImage(value);
		} }
		
		[Browsable(true)]
		public string LanguageName { get {
			string Result = FLanguageName;
			return Result;
		} [param: In]set {
			SetLanguageName(value);
		} }

		/// <summary>
		/// "class of TLanguageInfo": the item class of the combo's LanguageInfos.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class LanguageInfoFactory : TCollectionItem.__n60825413b35711fca7359582
		{
			public static LanguageInfoFactory hg = new LanguageInfoFactory();

			public LanguageInfoFactory() : base(typeof(TLanguageInfo)) { }

			public override object CreateInstance(TCollection Collection)
			{
				object Result = new TLanguageInfo(Collection);
				return Result;
			}
		}
	}//TLanguageInfo

	
}//unit siLangCombo
