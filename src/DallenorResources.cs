/*
 * Picks the program's UI and formatting culture from a machine registry setting, applies it to the
 * current thread, and builds resource managers whose string lookups return text instead of
 * throwing. NeutralCulture and Culture work out the culture on first read and cache it in two
 * static fields, so SetCulture, Language and Initialize all see the same values.
 */
namespace Talrelor.DALLENOR {
	using System;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;
	using Microsoft.Win32;

	public class DallenorResources {

		static string _neutralCulture=null;
		static string _culture=null;
		
		/// <summary>
		/// The two Chinese names are neutral cultures, so they are turned into zh-CN and zh-TW
		/// through CreateSpecificCulture before becoming the formatting culture; any other name is
		/// used as it is.
		/// </summary>
		public static void SetCulture() {
			System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(NeutralCulture, true);
			if(Culture == "zh-CHS"){
				System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("zh-CN"); 					
			}else if(Culture == "zh-CHT"){
				System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("zh-TW");
			}else{
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(Culture, true);
			}

		}


		/// <summary>
		/// Applies the culture to the calling thread before building the manager; nm
		/// "AutoLoaderResource" gives the base name "Talrelor.DALLENOR.AutoLoaderResource".
		/// </summary>
		protected static ResourceManager Initialize(string nm, Assembly a) {

			SetCulture();
			return new ResourceManager(BaseNamePrefix + nm, a);
		}

		public enum LocalLanguage { English, Japanese, Chinese, Korean, Pseudo };
		
		public static LocalLanguage Language {
			get {
				LocalLanguage lang = LocalLanguage.English;
				// Any other name, including the default en, reports English; en-US, which only
				// code X sets, reports Pseudo.
				switch(NeutralCulture) {
					case "ja":
						lang = LocalLanguage.Japanese;
						break;
					case "ko":
						lang = LocalLanguage.Korean;
						break;
					case "zh-CHS":
						lang = LocalLanguage.Chinese;
						break;          
					case "en-US":
						lang = LocalLanguage.Pseudo;
						break;
					default:
						lang = LocalLanguage.English;
						break;
				}
				return lang;
			}
		}
		
		private static bool ApplyLanguageCode (string code)
		{
			// Codes match without regard to case. E keeps the English defaults but still counts as
			// known, while an unknown code returns false and changes nothing.
			switch (code.ToUpper()) {
				case "E" : 
					return true;
				case "J" :
					_neutralCulture = "ja";
					_culture = "ja-JP";
					return true;
				case "K" :
					_neutralCulture = "ko";
					_culture = "ko-KR";
					return true;
				case "C":
					_neutralCulture = "zh-CHS";
					_culture = "zh-CHS";
					return true;
				case "X":
					_neutralCulture = "en-US";
					_culture = "en-US";
					return true;
			}
			return false;
		}


		private static void GetCulture() 
		{
			// The registry is read only while _culture is null, so later reads return the cached
			// names.
			if (_culture == null){
				_neutralCulture = "en";
				_culture = "en-CA";

				using( RegistryKey pKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talrelor\Empower", false) ) {
					string setupVersion = null;
					if( pKey != null ) {
						setupVersion = (string) pKey.GetValue("SetupVersion");
						if( setupVersion != null ) {
							// The suffix of the setup version picks the language, so a value
							// ending in "-K" gives ko and ko-KR; a missing key, missing value or
							// other suffix leaves en and en-CA.
							if (setupVersion.EndsWith("-J")) {
								ApplyLanguageCode ("J");
							} else if (setupVersion.EndsWith("-K")) {
								ApplyLanguageCode ("K");
							} else if (setupVersion.EndsWith("-C")) {
								ApplyLanguageCode ("C");
							} else if (setupVersion.EndsWith("-X")) {
								ApplyLanguageCode ("X");
							}
						}
					}
				}
			}
		}


		public static string NeutralCulture {
			get {
				GetCulture();
				return _neutralCulture;
			}
		}

		public static string Culture {
			get {
				GetCulture();
				return _culture;
			}
		}


		// Used for convenience
		public static NumberFormatInfo numericFormat = 
			(NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();

		/// <summary>
		/// Like numericFormat, this is a copy made when the type's static fields are initialized,
		/// so later culture changes on the thread don't alter it.
		/// </summary>
		public static DateTimeFormatInfo dtFormat = 
			(DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();

		public static NumberFormatInfo NumericFormat {
			get { return numericFormat; }
		}

		public static DateTimeFormatInfo DateTimeFormat {
			get { return dtFormat; }
		}

		public static string BaseNamePrefix {
			get { return "Talrelor.DALLENOR."; }
		}

		public static string FallbackBaseNamePrefix {
			get { return "Talrelor.DALLENOR."; }
		}

		public static string GetString(string resourceName, string nm, Assembly a, ref ResourceManager rm) {

			string s = "";
			try {
				s = rm.GetString(resourceName);
				// A null result goes to the same handler as a missing resource, so an absent
				// "Title" comes back as "Title: <not found>"; any other failure gives an empty
				// string.
				if (s == null) {
					throw new MissingManifestResourceException();
				}
			} catch (MissingManifestResourceException) {
				s = resourceName + ": <not found>";
			} catch (Exception) {
				s = "";
			}
			ReplaceEscapedChars(ref s);
			return s;
		}


		public static string GetString(string resourceName, ResourceManager rm) {

			string s = "";
			try {
				s = rm.GetString(resourceName);
				if (s == null) {
					throw new MissingManifestResourceException();
				}
			} catch (MissingManifestResourceException) {
				s = resourceName + ": <not found>";
			} catch (Exception) {
				s = "";
			}
			ReplaceEscapedChars(ref s);
			return s;
		}

		private static void ReplaceEscapedChars (ref string s)
		{
			// Turns the two-character sequences \n and \r stored in resource text into real line
			// breaks.
			if (s != null && s.IndexOf("\\") >= 0) {
				s = s.Replace("\\n", "\n");
				s = s.Replace("\\r", "\r");
			}
		}



	}

}
