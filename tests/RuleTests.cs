using System.Data;
using System.IO;
using System.Linq;
using TrafficTrain.BussinessLogic;
using TrafficTrain.PersistenceLayer;
using Xunit;
namespace TrafficTrain.Tests
{
	/// <summary>
	/// The rules that the jobs rest on.
	/// </summary>
	public class RuleTests : FreshData
	{
		[Theory]
		[InlineData("", "", "1", "题\n\nA. 甲\nB. 乙")]
		[InlineData("", "", "0", "题\n\n1. 甲\n2. 乙")]
		[InlineData("丙", "", "1", "题\n\nA. 甲\nB. 乙\nC. 丙")]
		[InlineData("丙", "", "0", "题\n\n1. 甲\n2. 乙\n3. 丙")]
		[InlineData("丙", "丁", "1", "题\n\nA. 甲\nB. 乙\nC. 丙\nD. 丁")]
		[InlineData("丙", "丁", "0", "题\n\n1. 甲\n2. 乙\n3. 丙\n4. 丁")]
		public void QuestionTextLabelsEachChoiceByTheAnswerStyle(string c, string d, string answerStyle, string expected)
		{
			Question quest = new Question();
			quest.text = "题\r\n";
			quest.a = "甲";
			quest.b = "乙";
			quest.c = c;
			quest.d = d;
			Assert.Equal(expected, quest.getText(answerStyle));
		}
		[Fact]
		public void PictureIsSpecialForCodeTwoAndPrefersAGif()
		{
			SimulationTable table = new SimulationTable();
			Assert.Equal(Path.Combine(folder, "pictures", "special", "7.jpg"), table.changePicture("7", 2).Replace('\\', '/'));
			Assert.Equal(Path.Combine(folder, "pictures", "general", "8.jpg"), table.changePicture("8 ", 0).Replace('\\', '/'));
			File.WriteAllText(Path.Combine(folder, "pictures", "general", "8.gif"), "");
			Assert.Equal(Path.Combine(folder, "pictures", "general", "8.gif"), table.changePicture("8", 0).Replace('\\', '/'));
		}
		[Fact]
		public void MotorcycleClassExamTakesOnlyMotorcycleRows()
		{
			UserConfigControl config = new UserConfigControl();
			config.UserDrivingLicenseCategory = "4";
			config.saveConfig();
			SimulationQuestionsFactory exam = MainForm.initFactory(new SimulationQuestionsFactory(), 0);
			exam.getSelectedQuestion();
			Assert.Equal(new[] { 13, 14, 15, 16 }, exam.tb.ds.Tables[0].Rows.Cast<DataRow>().Select(row => (int)row["题次"]).OrderBy(code => code));
		}
		[Fact]
		public void PracticeCountsAQuestionWrongOnceAndForgivesItWhenAnsweredRight()
		{
			QuestionsFactory practice = MainForm.initFactory(new QuestionsFactory(), 0);
			Question quest = practice.getNext();
			quest.userChoice = "2";
			practice.judgeQuestion(quest);
			practice.judgeQuestion(quest);
			Assert.Equal(1, practice.wrongCount);
			quest.userChoice = quest.corrAnswer;
			practice.judgeQuestion(quest);
			Assert.Equal(0, practice.wrongCount);
			practice.lastQuestion(quest);
			Assert.Equal(0, practice.wrongCount);
		}
	}
}
