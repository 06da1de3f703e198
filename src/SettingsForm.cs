using System;
using System.Drawing;
using System.Windows.Forms;
using TrafficTrain.BussinessLogic;
namespace TrafficTrain
{
	/// <summary>
	/// Edits the candidate's settings; OK saves them to config.xml.
	/// </summary>
	public class SettingsForm : Form
	{
		private UserConfigControl config;
		private TextBox nameBox;
		private ComboBox genderBox;
		private TextBox idBox;
		private ComboBox licenseBox;
		private TextBox headBox;
		private ComboBox styleBox;
		private TextBox cdkeyBox;
		private TextBox activeCodeBox;
		public SettingsForm(UserConfigControl userConfig)
		{
			this.config = userConfig;
			this.Text = "设置";
			this.ClientSize = new Size(380, 330);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.nameBox = this.addField("姓名", 0, new TextBox());
			this.nameBox.Text = userConfig.UserName;
			this.genderBox = this.addField("性别", 1, new ComboBox());
			this.genderBox.Items.AddRange(new object[] { "男", "女" });
			this.genderBox.Text = userConfig.UserGender;
			this.idBox = this.addField("身份证号", 2, new TextBox());
			this.idBox.Text = userConfig.UserId;
			this.licenseBox = this.addField("准驾车型", 3, new ComboBox());
			this.licenseBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.licenseBox.Items.AddRange(userConfig.DriverLicenseText.Split('|'));
			this.licenseBox.SelectedIndex = int.Parse(userConfig.UserDrivingLicenseCategory);
			this.headBox = this.addField("头像文件", 4, new TextBox());
			this.headBox.Text = userConfig.UserHeadPotrait;
			this.styleBox = this.addField("选项标号", 5, new ComboBox());
			this.styleBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.styleBox.Items.AddRange(new object[] { "A B C D", "1 2 3 4" });
			this.styleBox.SelectedIndex = (userConfig.AnswerStyle == "1") ? 0 : 1;
			this.cdkeyBox = this.addField("CDKEY", 6, new TextBox());
			this.cdkeyBox.Text = userConfig.CDKEY;
			this.activeCodeBox = this.addField("激活码", 7, new TextBox());
			this.activeCodeBox.Text = userConfig.ActiveCode;
			Button okButton = new Button();
			okButton.Text = "确定";
			okButton.SetBounds(190, 290, 80, 28);
			okButton.DialogResult = DialogResult.OK;
			okButton.Click += new EventHandler(this.save);
			Button cancelButton = new Button();
			cancelButton.Text = "取消";
			cancelButton.SetBounds(280, 290, 80, 28);
			cancelButton.DialogResult = DialogResult.Cancel;
			this.Controls.Add(okButton);
			this.Controls.Add(cancelButton);
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
		}
		private T addField<T>(string caption, int row, T field) where T : Control
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(20, 14 + row * 34, 80, 24);
			field.SetBounds(110, 10 + row * 34, 250, 24);
			this.Controls.Add(label);
			this.Controls.Add(field);
			return field;
		}
		private void save(object sender, EventArgs e)
		{
			this.config.UserName = this.nameBox.Text;
			this.config.UserGender = this.genderBox.Text;
			this.config.UserId = this.idBox.Text;
			this.config.UserDrivingLicenseCategory = this.licenseBox.SelectedIndex.ToString();
			this.config.UserHeadPotrait = this.headBox.Text;
			this.config.AnswerStyle = (this.styleBox.SelectedIndex == 0) ? "1" : "0";
			this.config.saveConfig();
			this.config.CDKEY = this.cdkeyBox.Text;
			this.config.ActiveCode = this.activeCodeBox.Text;
			this.config.saveActiveInfo();
		}
	}
}
