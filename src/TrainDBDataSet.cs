using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
namespace TrafficTrain
{
	/// <summary>
	/// The question bank's DataSet. 模拟题库DataTable has no primary-key constraint.
	/// </summary>
	public class TrainDBDataSet : DataSet
	{
		public class 模拟题库DataTable : DataTable
		{
			public 模拟题库DataTable() : base("模拟题库")
			{
				this.Columns.Add("题次", typeof(int));
				this.Columns.Add("答案", typeof(string));
				this.Columns.Add("题目", typeof(string));
				this.Columns.Add("A", typeof(string));
				this.Columns.Add("B", typeof(string));
				this.Columns.Add("C", typeof(string));
				this.Columns.Add("D", typeof(string));
				this.Columns.Add("强化练习", typeof(bool)).DefaultValue = false;
				this.Columns.Add("最后一次错选答案", typeof(string));
				this.Columns.Add("特别类型", typeof(int));
				this.Columns.Add("类型说明", typeof(string));
			}
		}
	}
}
namespace TrafficTrain.TrainDBDataSetTableAdapters
{
	/// <summary>
	/// Reads and writes 模拟题库 in the SQLite file TrainDB.db in the application folder.
	/// </summary>
	public class 模拟题库TableAdapter
	{
		private SqliteConnection connect()
		{
			return new SqliteConnection("Data Source=" + Path.Combine(Application.StartupPath, "TrainDB.db"));
		}
		private int fill(DataTable dataTable, string sql)
		{
			using (SqliteConnection connection = this.connect())
			{
				return new SqliteDataAdapter(sql, connection).Fill(dataTable);
			}
		}
		public int Fill(TrainDBDataSet.模拟题库DataTable dataTable)
		{
			return this.fill(dataTable, "SELECT * FROM 模拟题库 ORDER BY 题次");
		}
		public int FillByEnhance(TrainDBDataSet.模拟题库DataTable dataTable)
		{
			return this.fill(dataTable, "SELECT * FROM 模拟题库 WHERE 强化练习 = 1 ORDER BY 题次");
		}
		/// <summary>
		/// Writes only 强化练习 and 最后一次错选答案 of each changed row, keyed by 题次: an exam's rows
		/// carry no 类型说明, and a full-row update would erase it.
		/// </summary>
		public int Update(TrainDBDataSet.模拟题库DataTable dataTable)
		{
			int count = 0;
			using (SqliteConnection connection = this.connect())
			{
				connection.Open();
				SqliteCommand command = new SqliteCommand("UPDATE 模拟题库 SET 强化练习 = @enhance, 最后一次错选答案 = @lastWrong WHERE 题次 = @code", connection);
				foreach (DataRow row in dataTable.Rows)
				{
					if (row.RowState == DataRowState.Modified)
					{
						command.Parameters.Clear();
						command.Parameters.AddWithValue("@enhance", row["强化练习"]);
						command.Parameters.AddWithValue("@lastWrong", row["最后一次错选答案"]);
						command.Parameters.AddWithValue("@code", row["题次"]);
						count += command.ExecuteNonQuery();
					}
				}
			}
			dataTable.AcceptChanges();
			return count;
		}
	}
}
