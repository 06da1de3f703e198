/*
 * Abstract base for a question source. It holds one DataSet, a chapter number and a string spCode.
 * Subclasses supply filling, saving, picture lookup and chapter info, while the helpers here read
 * from the DataSet's first table.
 */
using System;
using System.Data;
namespace TrafficTrain.PersistenceLayer
{
	public abstract class Table
	{
		private int _chapter;
		private int _xzTotal;
		private int _pdTotal;
		private DataSet _ds = new DataSet();
		private string _spCode;
		public string spCode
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
		public Table()
		{
		}
		public Table(int chapter)
		{
			this._chapter = chapter;
		}
		public abstract DataSet getDataSet();
		public abstract string changePicture(string path, int spCode);
		public abstract void fillDataSet(int type);
		public abstract void setChapInfo();
		public abstract void updateDataSet();
		/// <summary>
		/// Keeps the integer before the first '.', so "3.2" gives chapter 3. Null or empty input
		/// changes nothing; other input must contain a dot.
		/// </summary>
		public void setChapter(string input)
		{
			if (input == null || input == "")
			{
				return;
			}
			this.chapter = Convert.ToInt32(input.Substring(0, input.IndexOf('.')));
		}
		public int chapter
		{
			get
			{
				return this._chapter;
			}
			set
			{
				this._chapter = value;
			}
		}
		public DataSet ds
		{
			get
			{
				return this._ds;
			}
			set
			{
				this._ds = value;
			}
		}
		public int xzTotal
		{
			get
			{
				return this._xzTotal;
			}
			set
			{
				this._xzTotal = value;
			}
		}
		public int pdTotal
		{
			get
			{
				return this._pdTotal;
			}
			set
			{
				this._pdTotal = value;
			}
		}
		/// <summary>
		/// DataSet.Copy copies both structure and data, so edits to the copy do not touch ds.
		/// </summary>
		public DataSet getDataSetCopy()
		{
			if (this._ds == null)
			{
				return null;
			}
			return this._ds.Copy();
		}
		/// <summary>
		/// index is 0-based, unlike the factory's currentIndex; the value comes from the row's
		/// first column.
		/// </summary>
		public string getQuestCode(int index)
		{
			if (this._ds == null)
			{
				return null;
			}
			return this._ds.Tables[0].Rows[index][0].ToString();
		}
		/// <summary>
		/// Chapter 3 gives "3.%"; a chapter of 0 means none and gives null.
		/// </summary>
		public string formSqlPara()
		{
			if (this._chapter != 0)
			{
				return this._chapter + ".%";
			}
			return null;
		}
	}
}
