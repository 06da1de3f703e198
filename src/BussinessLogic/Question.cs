/*
 * Holds one multiple-choice question: its prompt, up to four option strings, the correct answer,
 * the user's current and last wrong choice, and a picture path. getChoiceCount works out how many
 * options are present from which of c and d are empty. getText uses that count to build the
 * display text with letter or number labels. getText also strips carriage returns and line feeds
 * from the stored prompt and options, so calling it changes the object.
 */
using System;
namespace TrafficTrain.BussinessLogic
{
	public class Question
	{
		public string pictAddr
		{
			get
			{
				return this._pictAddr;
			}
			set
			{
				this._pictAddr = value;
			}
		}
		public int spCode
		{
			get
			{
				return this._spCode;
			}
			set
			{
				this._spCode = value;
			}
		}
		private string _corrAnswer = "";
		private string _code = "";
		private int _index;
		private string _lastWrongAnswer = "";
		private string _text = "";
		/// <summary>
		/// Unlike the other string fields, a to d start as null, so getChoiceCount and getText need
		/// all four assigned first.
		/// </summary>
		private string _a;
		private string _b;
		private string _c;
		private string _d;
		private string _pictAddr = "";
		private string _userChoice = "";
		private int _spCode = -1;
		private bool _isAnswered;
		public int index
		{
			get
			{
				return this._index;
			}
			set
			{
				this._index = value;
			}
		}
		public string lastWrongAnswer
		{
			get
			{
				return this._lastWrongAnswer;
			}
			set
			{
				this._lastWrongAnswer = value;
			}
		}
		public string text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
			}
		}
		public string a
		{
			get
			{
				return this._a;
			}
			set
			{
				this._a = value;
			}
		}
		public string b
		{
			get
			{
				return this._b;
			}
			set
			{
				this._b = value;
			}
		}
		public string c
		{
			get
			{
				return this._c;
			}
			set
			{
				this._c = value;
			}
		}
		public string d
		{
			get
			{
				return this._d;
			}
			set
			{
				this._d = value;
			}
		}
		public string code
		{
			get
			{
				return this._code;
			}
			set
			{
				this._code = value;
			}
		}
		public string corrAnswer
		{
			get
			{
				return this._corrAnswer;
			}
			set
			{
				this._corrAnswer = value;
			}
		}
		public string userChoice
		{
			get
			{
				return this._userChoice;
			}
			set
			{
				this._userChoice = value;
			}
		}
		public bool isAnswered
		{
			get
			{
				return this._isAnswered;
			}
			set
			{
				this._isAnswered = value;
			}
		}
		public Question()
		{
		}
		/// <summary>
		/// Sets only code, index and corrAnswer; the option strings stay null until assigned.
		/// </summary>
		public Question(string code, int index, string corrAnswer)
		{
			this.code = code;
			this.index = index;
			this.corrAnswer = corrAnswer;
		}
		/// <summary>
		/// Counts options from c and d only, never from a or b: c empty gives 2, c set but d empty
		/// gives 3, both set gives 4.
		/// </summary>
		public int getChoiceCount()
		{
			if (this.c.Equals(""))
			{
				return 2;
			}
			if (this.d.Equals(""))
			{
				return 3;
			}
			return 4;
		}
		/// <summary>
		/// An answerSty of "1" selects the labels A–D and any other value selects 1–4. For example,
		/// text "Q", a "x", b "y", c "" with style "1" gives "Q\n\nA. x\nB. y".
		/// </summary>
		public string getText(string answerSty)
		{
			// The cleaned values are written back to the properties, so the only line breaks in
			// the result are the separators this method inserts.
			this.text = this.text.Replace("\r", "").Replace("\n", "");
			this.a = this.a.Replace("\r", "").Replace("\n", "");
			this.b = this.b.Replace("\r", "").Replace("\n", "");
			this.c = this.c.Replace("\r", "").Replace("\n", "");
			this.d = this.d.Replace("\r", "").Replace("\n", "");
			// With three or more options the D line is appended only when d is non-empty, so a
			// three-option question ends at C.
			if (this.getChoiceCount() > 2)
			{
				if (answerSty == "1")
				{
					return string.Concat(new string[]
					{
						this.text,
						"\n\nA. ",
						this.a,
						"\nB. ",
						this.b,
						"\nC. ",
						this.c,
						(this.d == "") ? "" : ("\nD. " + this.d)
					});
				}
				return string.Concat(new string[]
				{
					this.text,
					"\n\n1. ",
					this.a,
					"\n2. ",
					this.b,
					"\n3. ",
					this.c,
					(this.d == "") ? "" : ("\n4. " + this.d)
				});
			}
			else
			{
				if (answerSty == "1")
				{
					return string.Concat(new string[]
					{
						this.text,
						"\n\nA. ",
						this.a,
						"\nB. ",
						this.b
					});
				}
				return string.Concat(new string[]
				{
					this.text,
					"\n\n1. ",
					this.a,
					"\n2. ",
					this.b
				});
			}
		}
	}
}
