using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TrafficTrain.BussinessLogic;
namespace TrafficTrain
{
	/// <summary>
	/// The main window: the candidate, the four modes and the current question. mode is 0 with no
	/// questions open, 1 in the mock exam, 2 in sequential practice, 3 in extra practice and 4 in
	/// the review of wrong answers.
	/// </summary>
	public class MainForm : Form
	{
		private UserConfigControl config = new UserConfigControl();
		private QuestionsFactory factory;
		private Question question;
		private int mode;
		private PictureBox headPicture = new PictureBox();
		private Label userLabel = new Label();
		private Label questionLabel = new Label();
		private PictureBox questionPicture = new PictureBox();
		private CheckBox[] choiceBoxes = new CheckBox[4];
		private CheckBox enhanceBox = new CheckBox();
		private TextBox numberBox = new TextBox();
		private Label statusLabel = new Label();
		private Button handInButton;
		private Button finishButton;
		private Button clearEnhanceButton;
		private Button clearReviewButton;
		public MainForm()
		{
			this.Text = "驾驶理论考试训练";
			this.ClientSize = new Size(800, 600);
			this.place(this.headPicture, 10, 10, 64, 80).SizeMode = PictureBoxSizeMode.Zoom;
			this.place(this.userLabel, 90, 10, 500, 80);
			this.addButton("模拟考试", 10, 100, new EventHandler(this.startExam));
			this.addButton("顺序练习", 100, 100, new EventHandler(this.startPractice));
			this.addButton("强化练习", 190, 100, new EventHandler(this.startEnhance));
			this.addButton("错题回顾", 280, 100, new EventHandler(this.startReview));
			this.addButton("设置", 370, 100, new EventHandler(this.openSettings));
			this.place(this.questionLabel, 10, 140, 480, 260).Font = new Font(this.Font.FontFamily, 11f);
			this.place(this.questionPicture, 500, 140, 290, 260).SizeMode = PictureBoxSizeMode.Zoom;
			for (int i = 0; i < this.choiceBoxes.Length; i++)
			{
				this.choiceBoxes[i] = this.place(new CheckBox(), 10 + i * 70, 410, 60, 24);
			}
			this.place(this.enhanceBox, 300, 410, 100, 24).Text = "强化练习";
			this.enhanceBox.Click += new EventHandler(this.markEnhance);
			this.addButton("确定", 10, 450, new EventHandler(this.confirm));
			this.addButton("上一题", 100, 450, new EventHandler(this.previous));
			this.addButton("下一题", 190, 450, new EventHandler(this.next));
			this.place(this.numberBox, 280, 452, 50, 24);
			this.addButton("跳转", 340, 450, new EventHandler(this.jump));
			this.handInButton = this.addButton("交卷", 430, 450, new EventHandler(this.handIn));
			this.finishButton = this.addButton("结束练习", 520, 450, new EventHandler(this.finish));
			this.clearEnhanceButton = this.addButton("清除强化", 10, 490, new EventHandler(this.clearEnhance));
			this.clearReviewButton = this.addButton("清除错题", 100, 490, new EventHandler(this.clearReview));
			this.place(this.statusLabel, 10, 530, 780, 60);
			this.setMode(0);
		}
		private T place<T>(T control, int x, int y, int width, int height) where T : Control
		{
			control.SetBounds(x, y, width, height);
			this.Controls.Add(control);
			return control;
		}
		private Button addButton(string text, int x, int y, EventHandler click)
		{
			Button button = this.place(new Button(), x, y, 80, 28);
			button.Text = text;
			button.Click += click;
			return button;
		}
		/// <summary>
		/// On the first start the settings dialog opens before the window, and isFirst is saved as "0".
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.config.IsFirst == "1")
			{
				new SettingsForm(this.config).ShowDialog();
				this.config.IsFirst = "0";
				this.config.saveConfig();
			}
			this.showUser();
		}
		private void openSettings(object sender, EventArgs e)
		{
			new SettingsForm(this.config).ShowDialog(this);
			this.showUser();
		}
		private void showUser()
		{
			this.userLabel.Text = "姓名：" + this.config.UserName + "\n性别：" + this.config.UserGender + "\n身份证号：" + this.config.UserId + "\n准驾车型：" + this.config.DriverLicenseText.Split('|')[int.Parse(this.config.UserDrivingLicenseCategory)];
			this.headPicture.Image = this.loadImage(this.config.UserHeadPotrait);
			for (int i = 0; i < this.choiceBoxes.Length; i++)
			{
				this.choiceBoxes[i].Text = (this.config.AnswerStyle == "1") ? ((char)('A' + i)).ToString() : (i + 1).ToString();
			}
			if (this.question != null)
			{
				this.questionLabel.Text = this.question.getText(this.config.AnswerStyle);
			}
		}
		/// <summary>
		/// Image.FromFile is not mapped under Mono, so the file is read through System.IO.
		/// </summary>
		private Image loadImage(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
		}
		private void setMode(int newMode)
		{
			this.mode = newMode;
			this.handInButton.Enabled = newMode == 1;
			this.finishButton.Enabled = this.practising;
			this.enhanceBox.Enabled = this.practising;
			this.clearEnhanceButton.Enabled = newMode == 3;
			this.clearReviewButton.Enabled = newMode == 4;
			if (newMode == 0)
			{
				this.factory = null;
				this.question = null;
				this.questionLabel.Text = "";
				this.questionPicture.Image = null;
				this.statusLabel.Text = "";
			}
		}
		private bool practising
		{
			get
			{
				return this.mode == 2 || this.mode == 3;
			}
		}
		/// <summary>
		/// Opens a factory over the bank: questionType 0 loads every row, 2 the rows marked for extra practice.
		/// </summary>
		internal static T initFactory<T>(T questions, int questionType) where T : QuestionsFactory
		{
			questions.initQuestionFactory();
			questions.tableType = 2;
			questions.questionType = questionType;
			questions.initTable();
			return questions;
		}
		private void start(QuestionsFactory questions, int newMode)
		{
			if (questions.tb.ds.Tables[0].Rows.Count == 0)
			{
				this.setMode(0);
				MessageBox.Show((newMode == 4) ? "没有错题。" : ((newMode == 3) ? "没有标记为强化练习的题目。" : "题库中没有题目。"));
				return;
			}
			this.setMode(newMode);
			this.factory = questions;
			this.showQuestion(questions.getNext());
		}
		private void startExam(object sender, EventArgs e)
		{
			SimulationQuestionsFactory simulation = initFactory(new SimulationQuestionsFactory(), 0);
			simulation.getSelectedQuestion();
			this.start(simulation, 1);
		}
		private void startPractice(object sender, EventArgs e)
		{
			this.start(initFactory(new QuestionsFactory(), 0), 2);
		}
		private void startEnhance(object sender, EventArgs e)
		{
			this.start(initFactory(new QuestionsFactory(), 2), 3);
		}
		private void startReview(object sender, EventArgs e)
		{
			QuestionsFactory review = initFactory(new QuestionsFactory(), 0);
			review.initReviewQuestions();
			this.start(review, 4);
		}
		private void showQuestion(Question quest)
		{
			this.question = quest;
			this.questionLabel.Text = quest.getText(this.config.AnswerStyle);
			for (int i = 0; i < this.choiceBoxes.Length; i++)
			{
				this.choiceBoxes[i].Checked = false;
				this.choiceBoxes[i].Visible = i < quest.getChoiceCount();
			}
			this.questionPicture.Image = this.loadImage(quest.pictAddr);
			this.enhanceBox.Checked = this.factory.tb.ds.Tables[0].Rows[quest.index - 1]["强化练习"].Equals(true);
			this.numberBox.Text = quest.index.ToString();
			this.showStatus((this.mode == 4) ? ("正确答案：" + this.label(quest.corrAnswer)) : "");
		}
		private void showStatus(string result)
		{
			this.statusLabel.Text = "第 " + this.question.index + " / " + this.factory.tb.ds.Tables[0].Rows.Count + " 题    错题数：" + this.factory.wrongCount + "    上次错选：" + this.label(this.question.lastWrongAnswer) + "\n" + result;
		}
		/// <summary>
		/// Shows stored answer digits with the labels of the answer style.
		/// </summary>
		private string label(string answer)
		{
			if (this.config.AnswerStyle != "1")
			{
				return answer;
			}
			return answer.Replace('1', 'A').Replace('2', 'B').Replace('3', 'C').Replace('4', 'D');
		}
		/// <summary>
		/// The user's choice is the digits of the ticked boxes in order, whatever their labels.
		/// </summary>
		private void confirm(object sender, EventArgs e)
		{
			if (this.question == null)
			{
				return;
			}
			string choice = "";
			for (int i = 0; i < this.choiceBoxes.Length; i++)
			{
				if (this.choiceBoxes[i].Visible && this.choiceBoxes[i].Checked)
				{
					choice += (i + 1).ToString();
				}
			}
			if (choice == "")
			{
				MessageBox.Show("请先选择答案。");
				return;
			}
			this.question.userChoice = choice;
			bool right;
			if (this.mode == 1)
			{
				SimulationQuestionsFactory simulation = (SimulationQuestionsFactory)this.factory;
				right = simulation.judgeQuestion(this.question);
				simulation.recordUserChoice(this.question);
			}
			else
			{
				right = this.factory.judgeQuestion(this.question);
				if (!right)
				{
					this.factory.setLastWrongAnswer(this.question);
				}
			}
			this.showStatus(right ? "回答正确。" : ("回答错误，正确答案：" + this.label(this.question.corrAnswer)));
		}
		private void previous(object sender, EventArgs e)
		{
			if (this.factory != null && this.factory.hasPre())
			{
				this.showQuestion(this.factory.getPre());
			}
		}
		/// <summary>
		/// In practice, leaving a question unanswered counts it wrong, the last one included.
		/// </summary>
		private void next(object sender, EventArgs e)
		{
			if (this.factory == null)
			{
				return;
			}
			if (!this.factory.hasNext())
			{
				if (this.practising)
				{
					this.factory.lastQuestion(this.question);
					this.showStatus("");
				}
				MessageBox.Show("已经是最后一题。");
				return;
			}
			this.showQuestion(this.practising ? this.factory.getNext(this.question) : this.factory.getNext());
		}
		private void jump(object sender, EventArgs e)
		{
			int number;
			if (this.factory != null && int.TryParse(this.numberBox.Text, out number) && number >= 1 && number <= this.factory.tb.ds.Tables[0].Rows.Count)
			{
				this.showQuestion(this.factory.getQuestionByIndex(number));
			}
		}
		private void handIn(object sender, EventArgs e)
		{
			SimulationQuestionsFactory simulation = (SimulationQuestionsFactory)this.factory;
			int score = simulation.getScore();
			int total = simulation.tb.ds.Tables[0].Rows.Count;
			simulation.updateDataSet();
			this.setMode(0);
			MessageBox.Show("考试结束，得分：" + score + " / " + total);
		}
		private void finish(object sender, EventArgs e)
		{
			this.factory.neatenData();
			int wrongCount = this.factory.wrongCount;
			this.setMode(0);
			MessageBox.Show("练习结束，错题数：" + wrongCount);
		}
		private void markEnhance(object sender, EventArgs e)
		{
			this.factory.markEnhancePractice(this.enhanceBox.Checked);
		}
		private void clearEnhance(object sender, EventArgs e)
		{
			this.factory.clearAllEnhance();
			this.factory.updateDataSet();
			this.setMode(0);
			MessageBox.Show("已清除全部强化练习标记。");
		}
		private void clearReview(object sender, EventArgs e)
		{
			this.factory.clearReviewFlag();
			this.setMode(0);
			MessageBox.Show("已清除全部错题。");
		}
	}
}
