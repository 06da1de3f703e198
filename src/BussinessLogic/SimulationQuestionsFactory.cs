/*
 * Builds a simulated exam from the question bank in the inherited tb.ds.Tables[0] and then scores
 * it. getSelectedQuestion reads per-category counts from the user config and calls selectQuestion
 * for each category. selectQuestion draws random matching rows and removes each pick from the
 * bank. The picks are trimmed to 100 and written back as the table's only rows. judgeQuestion,
 * recordUserChoice and getScore then work on that rebuilt table, so getSelectedQuestion must run
 * before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TrafficTrain.BussinessLogic
{
    class SimulationQuestionsFactory : QuestionsFactory
    {
        /// <summary>
        /// Category codes matched with LIKE against 类型说明; each position pairs with userConfig.a
        /// through .r in getSelectedQuestion, and userConfigs is sized from this array.
        /// </summary>
        string[] QuestType = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R" };
        /// <summary>
        /// Furthest index reached, kept as currentIndex minus one; only getNext writes it in this
        /// class.
        /// </summary>
        int _everMax=0;
        /// <summary>
        /// Rewrites userChoice in place, A-D to 1-4, then compares the whole string exactly with
        /// corrAnswer, so "AC" becomes "13" and would not match an answer stored as "31". A match
        /// clears lastWrongAnswer to "", which getScore counts as correct.
        /// </summary>
        public bool judgeQuestion(Question quest)
        {
            quest.userChoice = quest.userChoice.Replace('A', '1');
            quest.userChoice = quest.userChoice.Replace('B', '2');
            quest.userChoice = quest.userChoice.Replace('C', '3');
            quest.userChoice = quest.userChoice.Replace('D', '4');
            if (quest.userChoice.Equals(quest.corrAnswer))
            {
                quest.lastWrongAnswer = "";
                return true;
            }
            else
            {
                quest.lastWrongAnswer = quest.userChoice;
                return false;
            }
        }
        /// <summary>
        /// Gives one point per row whose last wrong answer is exactly ""; any other value, DBNull
        /// included, counts as wrong and sets that row's 强化练习 flag to true.
        /// </summary>
        public int getScore()
        {
            int score = 0;
            for (int i = 0; i < tb.ds.Tables[0].Rows.Count; i++)
            {
                if (tb.ds.Tables[0].Rows[i]["最后一次错选答案"].Equals(""))
                {
                    score++;
                }
                else
                {
                    tb.ds.Tables[0].Rows[i]["强化练习"] = true;
                }
            }
            return score;
        }
        /// <summary>
        /// quest.index is treated as 1-based, so index 1 writes row 0; call after judgeQuestion so
        /// lastWrongAnswer is current.
        /// </summary>
        public void recordUserChoice(Question quest)
        {
            tb.ds.Tables[0].Rows[quest.index - 1]["最后一次错选答案"] = quest.lastWrongAnswer;
        }
        public void getSelectedQuestion()
        {
            ArrayList totalQuestSet = new ArrayList();//总题集
            Random Rand = new Random();//声明一个产生随机数的变量，用于随机取值。
            UserConfigControl userConfig = new UserConfigControl();

            string[] userConfigs = new string[QuestType.Length];

            // Selects which '|'-separated segment of each config string applies, so every string
            // needs at least driverCategory+1 segments; the value 4 also limits selection to
            // 特别类型=3 rows.
            int driverCategory = int.Parse(userConfig.UserDrivingLicenseCategory);//当前登录的用户的驾驶类别0-3或者4

            userConfigs[0] = userConfig.a.Split('|')[driverCategory];
            userConfigs[1] = userConfig.b.Split('|')[driverCategory];
            userConfigs[2] = userConfig.c.Split('|')[driverCategory];
            userConfigs[3] = userConfig.d.Split('|')[driverCategory];
            userConfigs[4] = userConfig.e.Split('|')[driverCategory];
            userConfigs[5] = userConfig.f.Split('|')[driverCategory];
            userConfigs[6] = userConfig.g.Split('|')[driverCategory];
            userConfigs[7] = userConfig.h.Split('|')[driverCategory];
            userConfigs[8] = userConfig.i.Split('|')[driverCategory];
            userConfigs[9] = userConfig.j.Split('|')[driverCategory];
            userConfigs[10] = userConfig.k.Split('|')[driverCategory];
            userConfigs[11] = userConfig.l.Split('|')[driverCategory];
            userConfigs[12] = userConfig.m.Split('|')[driverCategory];
            userConfigs[13] = userConfig.n.Split('|')[driverCategory];
            userConfigs[14] = userConfig.o.Split('|')[driverCategory];
            userConfigs[15] = userConfig.p.Split('|')[driverCategory];
            userConfigs[16] = userConfig.q.Split('|')[driverCategory];
            userConfigs[17] = userConfig.r.Split('|')[driverCategory];

            for (int i = 0; i < QuestType.Length; ++i)
            {
                // Each segment reads "x-y-z". The middle number is the true/false count, and these
                // run first so they fill the front of the list; with "10-5-3" this loop asks for
                // 5.
                totalQuestSet.AddRange(selectQuestion(int.Parse(userConfigs[i].Split('-')[1]), QuestType[i], true, false, driverCategory == 4));
            }    
            for (int i = 0; i < QuestType.Length; ++i)
            {
                // First number: single-answer choice questions; third number: multi-answer ones,
                // e.g. 10 and 3 for "10-5-3".
                totalQuestSet.AddRange(selectQuestion(int.Parse(userConfigs[i].Split('-')[0]), QuestType[i], false, false, driverCategory == 4));
                totalQuestSet.AddRange(selectQuestion(int.Parse(userConfigs[i].Split('-')[2]), QuestType[i], false, true, driverCategory == 4));
            }

            while (totalQuestSet.Count > 100)
            {
                // Removal only picks indexes 50 and up, so the first 50 entries are never dropped.
                // The true/false picks from the first loop sit at the front. With fewer than
                // 100 questions gathered, the exam holds them all.
                totalQuestSet.RemoveAt(Rand.Next(50,totalQuestSet.Count));//从总列表中随机删除几条，顺便保证必做题不要被删除
            }
            // The bank rows are discarded, and the table afterwards holds only the exam questions
            // in selection order.
            tb.ds.Tables[0].Rows.Clear();//清空之前的数据
            for (int i = 0; i < totalQuestSet.Count; i++)
            {
                DataRow dr = tb.ds.Tables[0].NewRow();
                dr["题次"] = ((Question)totalQuestSet[i]).code;
                dr["题目"] = ((Question)totalQuestSet[i]).text;
                dr["答案"] = ((Question)totalQuestSet[i]).corrAnswer;
                dr["A"] = ((Question)totalQuestSet[i]).a;
                dr["B"] = ((Question)totalQuestSet[i]).b;
                dr["C"] = ((Question)totalQuestSet[i]).c;
                dr["D"] = ((Question)totalQuestSet[i]).d;
                dr["特别类型"] = ((Question)totalQuestSet[i]).spCode;
                tb.ds.Tables[0].Rows.Add(dr);
                // The row's AcceptChanges turns it from Added into Unchanged, which SetModified
                // needs, so every row ends up in the Modified state.
                dr.AcceptChanges();
                tb.ds.Tables[0].Rows[i].SetModified();
            } 
        }
        /// <summary>
        /// Returns up to cnt Question objects of one category (or "%" for any). isPD picks
        /// true/false rows (no option C), isDX picks multi-answer rows, and neither picks
        /// single-answer rows. isMoto chooses 特别类型=3 rows rather than the others.
        /// </summary>
        private ArrayList selectQuestion(int cnt, string type, bool isPD, bool isDX, bool isMoto)
        {
            DataTable dt;
            ArrayList list = new ArrayList();//随机出来的题的初始化
            int[] Record = new int[2000];//记录随机出来的题号

            if (cnt <= 0)
            {
                return list;
            }

            if (isMoto)
            {
                tb.ds.Tables[0].DefaultView.RowFilter = "特别类型=3 and 类型说明 like '" + type + "'";//程序使用该语法，就如数据库的sql select*from where 类型说明='...';
            }
            else
            {
                tb.ds.Tables[0].DefaultView.RowFilter = "特别类型<>3 and 类型说明 like '" + type + "'";//程序使用该语法，就如数据库的sql select*from where 类型说明='...';
            }
            // isPD is checked first, so it wins if isDX is also true.
            if (isPD)
                tb.ds.Tables[0].DefaultView.RowFilter += " and C is null";
            else if (isDX)
                tb.ds.Tables[0].DefaultView.RowFilter += " and C is not null and LEN(答案)>1";
            else 
                tb.ds.Tables[0].DefaultView.RowFilter += " and C is not null and LEN(答案)=1";
            
            // ToTable copies the filtered rows, so removing picks from the bank below does not
            // shift indexes into dt.
            dt = tb.ds.Tables[0].DefaultView.ToTable();

            Random Rand = new Random(DateTime.Now.Minute + DateTime.Now.Millisecond);//声明一个产生随机数的变量，用于随机取值。
            int rowcount = 0;//初始化随机出来的题目数量的变量
            int takeCount = 0;
            // takeCount is the smaller of cnt and the rows found: asking 5 with 3 matches takes
            // all 3, and the shortfall of 2 goes to the "%" call below.
            if (dt.Rows.Count < cnt)
            {
                takeCount = dt.Rows.Count;
            }
            else
            {
                takeCount = cnt;
            }
            // Record marks the indexes already used so no question repeats, and a picked row
            // leaves the bank's table, so no later call picks it again. The filtered table must
            // not exceed 2000 rows.
            while (rowcount < takeCount)
            {
                // Draws until an unused index comes up, so later picks retry more often as the
                // table is used up.
                int t = Rand.Next(0, dt.Rows.Count);//记录产生的随机数
                if (Record[t] == 0)//该题号尚未被选中
                {
                    Record[t] = 1;//记录该题号已被选中
                    rowcount++;//已选题目数增1
                    Question quest = new Question();
                    // Columns are read by position (0 code, 1 answer, 2 text, 3-6 options A-D), so
                    // this depends on the table's column order.
                    quest.a = dt.Rows[t][3].ToString();
                    quest.b = dt.Rows[t][4].ToString();
                    quest.c = dt.Rows[t][5].ToString();
                    quest.d = dt.Rows[t][6].ToString();
                    quest.corrAnswer = dt.Rows[t][1].ToString();
                    quest.code = dt.Rows[t][0].ToString();
                    quest.text = dt.Rows[t][2].ToString();
                    quest.spCode = Convert.ToInt32(dt.Rows[t]["特别类型"]);
                    list.Add(quest);
                    // Finds the bank row by 题次 and removes the first match.
                    tb.ds.Tables[0].Rows.Remove(tb.ds.Tables[0].Select("题次=" + quest.code)[0]);
                }
            }

            // 这是递归调用，如果匹配数不够，在所有类型的题目中再找

            ArrayList QuestArry = type.Equals("%") ? null : selectQuestion(cnt - dt.Rows.Count, "%", isPD, isDX, isMoto);
            // The shortfall, cnt minus the rows found, is requested again with type "%", which
            // LIKE matches in every category. A zero or negative count returns an empty list at
            // once. A call for "%" has already taken every row left, so it asks no more.
            if (QuestArry == null)
            {
                return list;
            }

            //把补选的题增加到刚有的随机题里头
            list.AddRange(QuestArry);
            return list;
        }
        /// <summary>
        /// Adds nothing; passes straight to the base implementation.
        /// </summary>
        override public void updateDataSet()
        {
            base.updateDataSet();
        }
        /// <summary>
        /// Delegates to the base, then raises _everMax when currentIndex-1 is larger. It never
        /// lowers it, so stepping back keeps the furthest point reached.
        /// </summary>
        override public Question getNext()
        {
            Question temp;
            temp= base.getNext();
            if (_everMax < this.currentIndex-1)
            {
                _everMax = this.currentIndex - 1;
            }
            return temp;
        }
    }
}
