/*
 * Builds keywords by joining one word from each group named in a pattern. The click handler splits
 * the four group boxes and the pattern box into trimmed, non-empty lines and packs them into a
 * pkeyword. It then calls Create, which expands each pattern letter by letter into every
 * combination of the groups' words and sets Total. On error Create returns null with a message
 * that the click handler shows.
 */
using System;
using System.BOI.Forms;
using System.BOI.Program;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Button = System.BOI.Forms.Button;
using CheckBox = System.BOI.Forms.CheckBox;
using Form = System.BOI.Forms.Form;
using Label = System.BOI.Forms.Label;
using TextBox = System.BOI.Forms.TextBox;

namespace RenreNor
{
	/// <summary>
	/// 关键词批量生成：A～D四组词（每行一个），按生成方式（每行一个字母组合，如AB、ACB）逐一组合.
	/// </summary>
	public class Form_Keyword : Form
	{
		private TextBox[] txt_keys;

		private TextBox txt_scfs;

		private CheckBox chk_title;

		private Button btn_create;

		private TextBox txt_result;

		private Label lab_total;

		public Form_Keyword()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			txt_keys = new TextBox[4];
			for (int i = 0; i < txt_keys.Length; i++)
			{
				Label label = new Label();
				label.AutoSize = true;
				label.Location = new Point(12 + i * 130, 12);
				label.Text = (char)('A' + i) + "组";
				base.Controls.Add(label);
				txt_keys[i] = new TextBox();
				txt_keys[i].Location = new Point(12 + i * 130, 32);
				txt_keys[i].Multiline = true;
				txt_keys[i].Name = "txt_key" + (char)('a' + i);
				txt_keys[i].ScrollBars = ScrollBars.Vertical;
				txt_keys[i].Size = new Size(120, 200);
				base.Controls.Add(txt_keys[i]);
			}
			Label label2 = new Label();
			label2.AutoSize = true;
			label2.Location = new Point(532, 12);
			label2.Text = "生成方式";
			txt_scfs = new TextBox();
			txt_scfs.Location = new Point(532, 32);
			txt_scfs.Multiline = true;
			txt_scfs.Name = "txt_scfs";
			txt_scfs.Size = new Size(100, 170);
			chk_title = new CheckBox();
			chk_title.AutoSize = true;
			chk_title.Location = new Point(532, 210);
			chk_title.Name = "chk_title";
			chk_title.Text = "首行为标题";
			btn_create = new Button();
			btn_create.BackColor = Color.RoyalBlue;
			btn_create.ForeColor = Color.White;
			btn_create.Location = new Point(12, 242);
			btn_create.Name = "btn_create";
			btn_create.Size = new Size(75, 23);
			btn_create.Text = "生  成";
			btn_create.UseVisualStyleBackColor = false;
			btn_create.Click += btn_create_Click;
			lab_total = new Label();
			lab_total.AutoSize = true;
			lab_total.Location = new Point(100, 247);
			lab_total.Name = "lab_total";
			lab_total.Text = "共生成0个关键词";
			txt_result = new TextBox();
			txt_result.Location = new Point(12, 274);
			txt_result.Multiline = true;
			txt_result.Name = "txt_result";
			txt_result.ReadOnly = true;
			txt_result.ScrollBars = ScrollBars.Vertical;
			txt_result.Size = new Size(620, 200);
			base.AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.WhiteSmoke;
			base.ClientSize = new Size(644, 486);
			base.Controls.Add(label2);
			base.Controls.Add(txt_scfs);
			base.Controls.Add(chk_title);
			base.Controls.Add(btn_create);
			base.Controls.Add(lab_total);
			base.Controls.Add(txt_result);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Keyword";
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = "关键词批量生成";
			base.Load += Form_Load;
		}

		private void Form_Load(object sender, EventArgs e)
		{
			UserForm.ChangeUI(this);
		}

		private void btn_create_Click(object sender, EventArgs e)
		{
			pkeyword pkeyword = new pkeyword();
			// With 1, Words drops each group's first line before combining.
			pkeyword.useTitle = chk_title.Checked ? 1 : 0;
			foreach (TextBox txt in txt_keys)
			{
				pkeyword.Keys.Add(Lines(txt.Text));
			}
			foreach (string scf in Lines(txt_scfs.Text))
			{
				// Upper-casing lets "ab" select groups A and B.
				pkeyword.Scfs.Add(scf.ToUpper());
			}
			string msg;
			List<string> list = Create(pkeyword, out msg);
			if (list == null)
			{
				CommonForm.ShowMessage(msg);
				return;
			}
			txt_result.Text = string.Join(Environment.NewLine, list.ToArray());
			lab_total.Text = "共生成" + pkeyword.Total + "个关键词";
		}

		private static string[] Lines(string text)
		{
			List<string> list = new List<string>();
			// Splitting on '\n' and trimming also removes the '\r' of Windows line ends.
			foreach (string line in text.Split('\n'))
			{
				if (line.Trim().Length > 0)
				{
					list.Add(line.Trim());
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// 一组的关键词；useTitle为1时首行是标题，不参与组合.
		/// </summary>
		private static string[] Words(pkeyword pkeyword, int index)
		{
			string[] keys = pkeyword.Keys[index];
			if (pkeyword.useTitle == 1 && keys.Length > 0)
			{
				string[] words = new string[keys.Length - 1];
				Array.Copy(keys, 1, words, 0, words.Length);
				return words;
			}
			return keys;
		}

		/// <summary>
		/// 按每个生成方式依次组合各组关键词（生成方式为空时按顺序组合所有非空组），结果数存入Total；出错返回null，msg为原因.
		/// </summary>
		public static List<string> Create(pkeyword pkeyword, out string msg)
		{
			msg = "";
			List<string> scfs = new List<string>(pkeyword.Scfs);
			// Without patterns, all non-empty groups are used in order; if only A and C hold
			// words, the pattern is "AC".
			if (scfs.Count == 0)
			{
				string all = "";
				for (int i = 0; i < pkeyword.Keys.Count; i++)
				{
					if (Words(pkeyword, i).Length > 0)
					{
						all += (char)('A' + i);
					}
				}
				if (all.Length == 0)
				{
					msg = "请输入关键词";
					return null;
				}
				scfs.Add(all);
			}
			List<string> result = new List<string>();
			foreach (string scf in scfs)
			{
				// Starting from one empty string makes the first letter produce the group's words
				// unchanged.
				List<string> combos = new List<string> { "" };
				foreach (char c in scf)
				{
					int index = c - 'A';
					// A letter outside the filled groups discards all results, including those of
					// earlier patterns.
					if (index < 0 || index >= pkeyword.Keys.Count)
					{
						msg = "生成方式" + scf + "中的" + c + "不是词组";
						return null;
					}
					string[] words = Words(pkeyword, index);
					if (words.Length == 0)
					{
						msg = "生成方式" + scf + "用到的" + c + "组没有关键词";
						return null;
					}
					// Each letter multiplies the count: A={红,蓝}, B={车} with "AB" gives 红车 and 蓝车,
					// while "BA" gives 车红 and 车蓝.
					List<string> next = new List<string>();
					foreach (string head in combos)
					{
						foreach (string word in words)
						{
							next.Add(head + word);
						}
					}
					combos = next;
				}
				// Results of all patterns are concatenated, and duplicates are kept.
				result.AddRange(combos);
			}
			pkeyword.Total = result.Count;
			return result;
		}
	}
}
