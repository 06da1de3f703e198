/*
 * Loads config.xml from the application's startup folder into an XmlDocument kept for the object's
 * lifetime. For each known tag it copies the first attribute of the first matching element into a
 * string property. Property changes reach the file only through saveConfig or saveActiveInfo,
 * which write selected properties back into that same document and save it to the same path.
 * Construction needs every listed tag present with at least one attribute, and choicesCount must
 * parse as an integer.
 */
using System.Windows.Forms;
using System.Xml;
namespace TrafficTrain.BussinessLogic
{
	public class UserConfigControl
	{
		/// <summary>
		/// Kept after loading, so saves rewrite the loaded document and leave elements that are not
		/// touched as they were.
		/// </summary>
		private XmlDocument doc = new XmlDocument();
		/// <summary>
		/// Built from Application.StartupPath, so the file must sit in the executable's folder.
		/// </summary>
		private string configFile = Application.StartupPath + "\\config.xml";
		public int ChoicesCount
		{
			get;
			set;
		}
		public string DriverLicenseText
		{
			get;
			set;
		}
		public string a
		{
			get;
			set;
		}
		public string b
		{
			get;
			set;
		}
		public string c
		{
			get;
			set;
		}
		public string d
		{
			get;
			set;
		}
		public string e
		{
			get;
			set;
		}
		public string f
		{
			get;
			set;
		}
		public string g
		{
			get;
			set;
		}
		public string h
		{
			get;
			set;
		}
		public string i
		{
			get;
			set;
		}
		public string j
		{
			get;
			set;
		}
		public string k
		{
			get;
			set;
		}
		public string l
		{
			get;
			set;
		}
		public string m
		{
			get;
			set;
		}
		public string n
		{
			get;
			set;
		}
		public string o
		{
			get;
			set;
		}
		public string p
		{
			get;
			set;
		}
		public string q
		{
			get;
			set;
		}
		public string r
		{
			get;
			set;
		}
		public string UserName
		{
			get;
			set;
		}
		public string UserGender
		{
			get;
			set;
		}
		public string UserId
		{
			get;
			set;
		}
		public string UserDrivingLicenseCategory
		{
			get;
			set;
		}
		public string UserHeadPotrait
		{
			get;
			set;
		}
		public string AnswerStyle
		{
			get;
			set;
		}
		public string CDKEY
		{
			get;
			set;
		}
		public string ActiveCode
		{
			get;
			set;
		}
		public string IsFirst
		{
			get;
			set;
		}
		public string currentUrl
		{
			get;
			set;
		}
		public string currentFlash
		{
			get;
			set;
		}
		public string currentSchool
		{
			get;
			set;
		}
		/// <summary>
		/// Tag lookups are case-sensitive, and only the first attribute is read whatever its name.
		/// A missing file, a missing tag or an element without attributes makes construction fail.
		/// </summary>
		public UserConfigControl()
		{
			this.doc.Load(this.configFile);
			this.CDKEY = this.doc.GetElementsByTagName("CDKEY")[0].Attributes[0].Value;
			this.ActiveCode = this.doc.GetElementsByTagName("ActiveCode")[0].Attributes[0].Value;
			this.UserName = this.doc.GetElementsByTagName("userName")[0].Attributes[0].Value;
			this.UserGender = this.doc.GetElementsByTagName("userGender")[0].Attributes[0].Value;
			this.UserId = this.doc.GetElementsByTagName("userId")[0].Attributes[0].Value;
			this.DriverLicenseText = this.doc.GetElementsByTagName("driverLicenseText")[0].Attributes[0].Value;
			this.UserDrivingLicenseCategory = this.doc.GetElementsByTagName("userDrivingLicenseCategory")[0].Attributes[0].Value;
			this.UserHeadPotrait = this.doc.GetElementsByTagName("userHeadPotrait")[0].Attributes[0].Value;
			this.AnswerStyle = this.doc.GetElementsByTagName("answerStyle")[0].Attributes[0].Value;
			this.IsFirst = this.doc.GetElementsByTagName("isFirst")[0].Attributes[0].Value;
			this.ChoicesCount = int.Parse(this.doc.GetElementsByTagName("choicesCount")[0].Attributes[0].Value);
			this.a = this.doc.GetElementsByTagName("A")[0].Attributes[0].Value;
			this.b = this.doc.GetElementsByTagName("B")[0].Attributes[0].Value;
			this.c = this.doc.GetElementsByTagName("C")[0].Attributes[0].Value;
			this.d = this.doc.GetElementsByTagName("D")[0].Attributes[0].Value;
			this.e = this.doc.GetElementsByTagName("E")[0].Attributes[0].Value;
			this.f = this.doc.GetElementsByTagName("F")[0].Attributes[0].Value;
			this.g = this.doc.GetElementsByTagName("G")[0].Attributes[0].Value;
			this.h = this.doc.GetElementsByTagName("H")[0].Attributes[0].Value;
			this.i = this.doc.GetElementsByTagName("I")[0].Attributes[0].Value;
			this.j = this.doc.GetElementsByTagName("J")[0].Attributes[0].Value;
			this.k = this.doc.GetElementsByTagName("K")[0].Attributes[0].Value;
			this.l = this.doc.GetElementsByTagName("L")[0].Attributes[0].Value;
			this.m = this.doc.GetElementsByTagName("M")[0].Attributes[0].Value;
			this.n = this.doc.GetElementsByTagName("N")[0].Attributes[0].Value;
			this.o = this.doc.GetElementsByTagName("O")[0].Attributes[0].Value;
			this.p = this.doc.GetElementsByTagName("P")[0].Attributes[0].Value;
			this.q = this.doc.GetElementsByTagName("Q")[0].Attributes[0].Value;
			this.r = this.doc.GetElementsByTagName("R")[0].Attributes[0].Value;
		}
		/// <summary>
		/// Writes only the user fields, answerStyle, isFirst and A–K. CDKEY, ActiveCode,
		/// driverLicenseText, choicesCount and L–R keep their loaded values in the file even if the
		/// properties were changed.
		/// </summary>
		public void saveConfig()
		{
			this.doc.GetElementsByTagName("userName")[0].Attributes[0].Value = this.UserName;
			this.doc.GetElementsByTagName("userGender")[0].Attributes[0].Value = this.UserGender;
			this.doc.GetElementsByTagName("userId")[0].Attributes[0].Value = this.UserId;
			this.doc.GetElementsByTagName("userDrivingLicenseCategory")[0].Attributes[0].Value = this.UserDrivingLicenseCategory;
			this.doc.GetElementsByTagName("userHeadPotrait")[0].Attributes[0].Value = this.UserHeadPotrait;
			this.doc.GetElementsByTagName("answerStyle")[0].Attributes[0].Value = this.AnswerStyle;
			this.doc.GetElementsByTagName("isFirst")[0].Attributes[0].Value = this.IsFirst;
			this.doc.GetElementsByTagName("A")[0].Attributes[0].Value = this.a;
			this.doc.GetElementsByTagName("B")[0].Attributes[0].Value = this.b;
			this.doc.GetElementsByTagName("C")[0].Attributes[0].Value = this.c;
			this.doc.GetElementsByTagName("D")[0].Attributes[0].Value = this.d;
			this.doc.GetElementsByTagName("E")[0].Attributes[0].Value = this.e;
			this.doc.GetElementsByTagName("F")[0].Attributes[0].Value = this.f;
			this.doc.GetElementsByTagName("G")[0].Attributes[0].Value = this.g;
			this.doc.GetElementsByTagName("H")[0].Attributes[0].Value = this.h;
			this.doc.GetElementsByTagName("I")[0].Attributes[0].Value = this.i;
			this.doc.GetElementsByTagName("J")[0].Attributes[0].Value = this.j;
			this.doc.GetElementsByTagName("K")[0].Attributes[0].Value = this.k;
			this.doc.Save(this.configFile);
		}
		public void SaveCDKEY()
		{
		}
		public void SaveActiveCode()
		{
		}
		/// <summary>
		/// Writes only CDKEY and ActiveCode, but saves the whole document, so values an earlier
		/// saveConfig placed in it are kept.
		/// </summary>
		internal void saveActiveInfo()
		{
			this.doc.GetElementsByTagName("CDKEY")[0].Attributes[0].Value = this.CDKEY;
			this.doc.GetElementsByTagName("ActiveCode")[0].Attributes[0].Value = this.ActiveCode;
			this.doc.Save(this.configFile);
		}
	}
}
