using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using TrafficTrain.PersistenceLayer;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
namespace TrafficTrain.Tests
{
	/// <summary>
	/// Lays a fresh TrainDB.db, config.xml and pictures/ from the shipped files in the application
	/// folder (under dotnet test, the test host's) before each test, and takes them away after it.
	/// </summary>
	public abstract class FreshData : IDisposable
	{
		protected static readonly string folder = Application.StartupPath;
		private static readonly string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shipped");
		protected FreshData()
		{
			this.Dispose();
			foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories).Where(name => !name.EndsWith(".sql")))
			{
				string target = Path.Combine(folder, file.Substring(shipped.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			this.execute(File.ReadAllText(Path.Combine(shipped, "TrainDB.sql")));
		}
		public void Dispose()
		{
			File.Delete(Path.Combine(folder, "config.xml"));
			File.Delete(Path.Combine(folder, "TrainDB.db"));
			if (Directory.Exists(Path.Combine(folder, "pictures")))
			{
				Directory.Delete(Path.Combine(folder, "pictures"), true);
			}
		}
		protected void execute(string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "TrainDB.db")))
			{
				connection.Open();
				new SqliteCommand(sql, connection).ExecuteNonQuery();
			}
		}
		/// <summary>
		/// What the database holds now: type 0 every row, type 2 the rows marked for extra practice.
		/// </summary>
		protected DataTable load(int type)
		{
			SimulationTable table = new SimulationTable();
			table.fillDataSet(type);
			return table.ds.Tables[0];
		}
		protected static T find<T>(Control parent, Func<T, bool> match) where T : Control
		{
			return parent.Controls.OfType<T>().First(match);
		}
		protected static void click(Control parent, string text)
		{
			find<Button>(parent, button => button.Text == text).PerformClick();
		}
		/// <summary>
		/// Closes each window but main as soon as it opens, as a user answering every dialog would.
		/// </summary>
		protected static Timer closeDialogs(Form main)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form != main).ToArray())
				{
					form.Close();
				}
			};
			timer.Start();
			return timer;
		}
	}
}
