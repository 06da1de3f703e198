/*
 * A Table backed by the 模拟题库 typed adapter. fillDataSet loads either all rows or the enhance
 * subset into one typed DataTable added to the inherited DataSet. updateDataSet sends changes back
 * through the same adapter. changePicture maps a question key to an image file path.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TrafficTrain.TrainDBDataSetTableAdapters;
namespace TrafficTrain.PersistenceLayer
{
	internal class SimulationTable : Table
	{
		private 模拟题库TableAdapter _ta = new 模拟题库TableAdapter();
		private TrainDBDataSet.模拟题库DataTable _dt = new TrainDBDataSet.模拟题库DataTable();
		public SimulationTable()
		{
		}
		/// <summary>
		/// Type 0 loads every row and type 2 uses FillByEnhance; any other type adds no table, so
		/// ds.Tables stays empty.
		/// </summary>
		public override void fillDataSet(int type)
		{
			if (type == 0)
			{
				this._ta.Fill(this._dt);
				base.ds.Tables.Add(this._dt);
				return;
			}
			if (type == 2)
			{
				this._ta.FillByEnhance(this._dt);
				base.ds.Tables.Add(this._dt);
			}
		}
		public override DataSet getDataSet()
		{
			return base.ds;
		}
		/// <summary>
		/// An sp of 2 always returns a .jpg path in the special folder without checking that it
		/// exists. Otherwise a .gif in the general folder wins if present, else .jpg; for example,
		/// path " 12 " gives general\12.gif when that file exists. sp is also stored in spCode.
		/// </summary>
		public override string changePicture(string path, int sp)
		{
			base.spCode = sp.ToString();
			string jpgPath = Application.StartupPath + "\\pictures\\general\\" + path.Trim() + ".jpg";
			string gifPath = Application.StartupPath + "\\pictures\\general\\" + path.Trim() + ".gif";
			if (base.spCode.Equals("2"))
			{
				return Application.StartupPath + "\\pictures\\special\\" + path.Trim() + ".jpg";
			}
			if (File.Exists(gifPath))
			{
				return gifPath;
			}
			return jpgPath;
		}
		public override void setChapInfo()
		{
		}
		/// <summary>
		/// The cast requires Tables[0] to be the typed table added by fillDataSet.
		/// </summary>
		public override void updateDataSet()
		{
			this._ta.Update((TrainDBDataSet.模拟题库DataTable)base.ds.Tables[0]);
		}
	}
}
