/*
 * Steps through the rows of a Table's first DataTable, builds a Question for the current row and
 * records each row's answer outcome in the flag array. A caller resets with initQuestionFactory,
 * sets tableType, chapter, spCode and questionType, calls initTable, then moves with getNext,
 * getPre or getQuestionByIndex and scores with judgeQuestion. currentIndex is 1-based: row
 * currentIndex-1 is the current question and flag slot currentIndex-1 holds its state (-1
 * unvisited, 0 correct, 5 skipped, otherwise the numeric wrong choice). wrongCount rises when a
 * slot moves from 0 or -1 to a wrong or skipped mark and falls when it returns to 0. neatenData
 * writes the flags into the rows and saves them through the table.
 */
using System;
using TrafficTrain.PersistenceLayer;
namespace TrafficTrain.BussinessLogic
{
    public class QuestionsFactory
    {
        private int _currentIndex;
        /// <summary>
        /// One slot per row by position, so the table can have at most 500 rows that are tracked.
        /// </summary>
        private int[] _flag = new int[500];
        /// <summary>
        /// -1 means no table; initTable creates a SimulationTable only for 2.
        /// </summary>
        private int _tableType = -1;
        /// <summary>
        /// Passed to the table as a string by initTable, then overwritten by getCurrent from each
        /// row; getPicturePath reads it.
        /// </summary>
        private int _spCode = -1;
        private string _chapter = "";
        private int _questionType = -1;
        private Table _tb;
        private int _totalQuestions;
        private int _wrongCount;
        public int questionType
        {
            get
            {
                return this._questionType;
            }
            set
            {
                this._questionType = value;
            }
        }
        public Table tb
        {
            get
            {
                return this._tb;
            }
            set
            {
                this._tb = value;
            }
        }
        public string chapter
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
        public int tableType
        {
            get
            {
                return this._tableType;
            }
            set
            {
                this._tableType = value;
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
        public int currentIndex
        {
            get
            {
                return this._currentIndex;
            }
            set
            {
                this._currentIndex = value;
            }
        }
        public int[] flag
        {
            get
            {
                return this._flag;
            }
            set
            {
                this._flag = value;
            }
        }
        public int totalQuestions
        {
            get
            {
                return this._totalQuestions;
            }
            set
            {
                this._totalQuestions = value;
            }
        }
        public int wrongCount
        {
            get
            {
                return this._wrongCount;
            }
            set
            {
                this._wrongCount = value;
            }
        }
        /// <summary>
        /// Marks the question answered and compares corrAnswer with userChoice as strings. On a
        /// correct answer, a slot that held a wrong or skipped mark is uncounted. For example, a
        /// first wrong "2" gives flag 2 and wrongCount 1; a later correct answer gives flag 0 and
        /// wrongCount 0.
        /// </summary>
        public bool judgeQuestion(Question quest)
        {
            quest.isAnswered = true;
            if (!quest.corrAnswer.Equals(quest.userChoice))
            {
                this.wrongAnswer(quest.userChoice);
                return false;
            }
            if (this._flag[this._currentIndex - 1] != 0 && this._flag[this._currentIndex - 1] != -1)
            {
                this._wrongCount--;
            }
            this._flag[this._currentIndex - 1] = 0;
            return true;
        }
        /// <summary>
        /// Counts only the first wrong mark on a slot; later wrong answers overwrite the stored
        /// choice without counting again. answer must be a numeric string because Convert.ToInt32
        /// parses it.
        /// </summary>
        private void wrongAnswer(string answer)
        {
            if (this._flag[this._currentIndex - 1] == 0 || this._flag[this._currentIndex - 1] == -1)
            {
                this._wrongCount++;
                this._flag[this._currentIndex - 1] = System.Convert.ToInt32(answer);
                return;
            }
            this._flag[this._currentIndex - 1] = System.Convert.ToInt32(answer);
        }
        public void setLastWrongAnswer(Question quest)
        {
            quest.lastWrongAnswer = quest.userChoice;
        }
        /// <summary>
        /// With the 1-based index, reaching the last row makes currentIndex equal the row count, so
        /// this turns false there; after a reset (index 0) it is true whenever rows exist.
        /// </summary>
        public bool hasNext()
        {
            return this.tb != null && this.currentIndex < this.tb.ds.Tables[0].Rows.Count;
        }
        /// <summary>
        /// Returns false only with no table or on the first row.
        /// </summary>
        public bool hasPre()
        {
            return this.tb != null && this.currentIndex != 1;
        }
        /// <summary>
        /// Advances first and then reads the row, so callers check hasNext beforehand; past the
        /// last row the row lookup fails.
        /// </summary>
        public virtual Question getNext()
        {
            if (this.tb == null)
            {
                return null;
            }
            this.currentIndex++;
            return this.getCurrent();
        }
        /// <summary>
        /// Leaving a question unanswered while its slot is unvisited or correct marks it skipped
        /// (5) and counts it wrong before moving on.
        /// </summary>
        public Question getNext(Question quest)
        {
            if (!quest.isAnswered && (this._flag[this._currentIndex - 1] == 0 || this._flag[this._currentIndex - 1] == -1))
            {
                this._wrongCount++;
                this._flag[this._currentIndex - 1] = 5;
            }
            return this.getNext();
        }
        /// <summary>
        /// Applies the same skipped marking as getNext(Question) but stays on the current question
        /// and returns it unchanged.
        /// </summary>
        public Question lastQuestion(Question quest)
        {
            if (!quest.isAnswered && (this._flag[this._currentIndex - 1] == 0 || this._flag[this._currentIndex - 1] == -1))
            {
                this._wrongCount++;
                this._flag[this._currentIndex - 1] = 5;
            }
            return quest;
        }
        /// <summary>
        /// Returns input unchanged; width and hasSpace are not used.
        /// </summary>
        private string formatString(string input, int width, bool hasSpace)
        {
            return input;
        }
        /// <summary>
        /// Reads the current row by column name and returns a new Question. userChoice always
        /// starts as "没选" and index mirrors currentIndex.
        /// </summary>
        private Question getCurrent()
        {
            Question question = new Question();
            question.code = this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["题次"].ToString();
            question.corrAnswer = this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["答案"].ToString();
            question.text = this.formatString(this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["题目"].ToString(), 22, false);
            question.a = this.formatString(this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["A"].ToString(), 20, true);
            question.b = this.formatString(this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["B"].ToString(), 20, true);
            question.c = this.formatString(this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["C"].ToString(), 20, true);
            question.d = this.formatString(this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["D"].ToString(), 20, true);
            // Equals(true) holds only for a stored boolean true, so a null or false practice flag
            // takes the else branch. A flagged row with no stored wrong answer shows "没选".
            if (this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["强化练习"].Equals(true) && this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["最后一次错选答案"].ToString().Equals(""))
            {
                question.lastWrongAnswer = "没选";
            }
            else
            {
                question.lastWrongAnswer = this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["最后一次错选答案"].ToString();
            }
            question.userChoice = "没选";
            question.index = this.currentIndex;
            // The column-count check keeps 特别类型 from being read on tables with nine or fewer
            // columns; those rows, and rows with an empty value, get spCode 5.
            if (this.tb.ds.Tables[0].Columns.Count > 9 && this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["特别类型"].ToString() != null && !this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["特别类型"].ToString().Equals(""))
            {
                this._spCode = System.Convert.ToInt32(this.tb.ds.Tables[0].Rows[this.currentIndex - 1]["特别类型"].ToString());
            }
            else
            {
                this._spCode = 5;
            }
            // Must run after spCode is set above, since getPicturePath decides from it; it is -1
            // here only if the column itself holds -1.
            question.pictAddr = this.getPicturePath();
            return question;
        }
        /// <summary>
        /// Steps back before reading, so callers check hasPre first; from the first row this would
        /// read row -1.
        /// </summary>
        public Question getPre()
        {
            if (this.tb == null)
            {
                return null;
            }
            this.currentIndex--;
            return this.getCurrent();
        }
        /// <summary>
        /// questionIndex is 1-based, the same as currentIndex.
        /// </summary>
        public Question getQuestionByIndex(int questionIndex)
        {
            if (this.tb == null)
            {
                return null;
            }
            this.currentIndex = questionIndex;
            return this.getCurrent();
        }
        /// <summary>
        /// Writes flags back to the rows and saves: 5 becomes "没选", and other non-zero flags store
        /// the wrong choice. Rows flagged 0, and unvisited rows still at -1, are left alone.
        /// </summary>
        public void neatenData()
        {
            // All 500 slots are scanned, so any slot beyond the row count must still be -1 or 0;
            // any other value would index a missing row.
            for (int i = 0; i < this._flag.Length; i++)
            {
                if (this._flag[i] == -1)
                {
                    continue;
                }
                if (this._flag[i] != 0)
                {
                    if (this._flag[i] == 5)
                    {
                        this.tb.ds.Tables[0].Rows[i]["最后一次错选答案"] = "没选";
                        this.tb.ds.Tables[0].Rows[i]["强化练习"] = true;
                    }
                    else
                    {
                        // Stores the numeric wrong choice itself; for example, flag 3 is saved as
                        // 3.
                        this.tb.ds.Tables[0].Rows[i]["最后一次错选答案"] = this._flag[i];
                        this.tb.ds.Tables[0].Rows[i]["强化练习"] = true;
                    }
                }
            }
            this.updateDataSet();
        }
        /// <summary>
        /// Changes only the current row and saves immediately. Unmarking also blanks the stored
        /// wrong answer, so the row reads as never missed.
        /// </summary>
        public void markEnhancePractice(bool mark)
        {
            this._tb.ds.Tables[0].Rows[this._currentIndex - 1]["强化练习"] = mark;
            if (!mark)
            {
                this._tb.ds.Tables[0].Rows[this._currentIndex - 1]["最后一次错选答案"] = "";
            }
            this.updateDataSet();
        }
        /// <summary>
        /// Virtual, so a subclass can change how saving happens; here it defers to the table.
        /// </summary>
        public virtual void updateDataSet()
        {
            this.tb.updateDataSet();
        }
        /// <summary>
        /// Returns "" when spCode is -1; otherwise the table builds the path from column 0 of the
        /// current row.
        /// </summary>
        public string getPicturePath()
        {
            if (this.spCode == -1)
            {
                return "";
            }
            return this.tb.changePicture(this.getCurrentChapterString(), this.spCode);
        }
        /// <summary>
        /// Reads column 0 by position, not by name, from the current 1-based row.
        /// </summary>
        private string getCurrentChapterString()
        {
            return this.tb.ds.Tables[0].Rows[this.currentIndex - 1][0].ToString();
        }
        /// <summary>
        /// For -1 it does nothing. A type of 2 creates a SimulationTable; any other type leaves tb
        /// as it is, so tb must already be set. chapter is parsed as an integer only when it is
        /// non-empty. totalQuestions changes only if fillDataSet added a table.
        /// </summary>
        public void initTable()
        {
            if (this.tableType == -1)
            {
                return;
            }
            if (this.tableType == 2)
            {
                this.tb = new SimulationTable();
            }
            if (!this._chapter.Equals(""))
            {
                this.tb.chapter = System.Convert.ToInt32(this._chapter);
            }
            this.tb.spCode = this._spCode.ToString();
            this.tb.fillDataSet(this._questionType);
            if (this.tb.ds.Tables.Count != 0)
            {
                this._totalQuestions = this.tb.ds.Tables[0].Rows.Count;
            }
        }
        /// <summary>
        /// Does nothing without a chapter; otherwise it pushes chapter and spCode to the table
        /// before delegating.
        /// </summary>
        public void setChapInfo()
        {
            if (this.chapter.Equals(""))
            {
                return;
            }
            this.tb.chapter = System.Convert.ToInt32(this._chapter);
            this.tb.spCode = this._spCode.ToString();
            this.tb.setChapInfo();
        }
        /// <summary>
        /// Flags go back to -1 (unvisited) and the index to 0, so the first getNext lands on row 1.
        /// tb becomes null, so initTable must run again.
        /// </summary>
        public void initQuestionFactory()
        {
            this._currentIndex = 0;
            for (int i = 0; i < this._flag.Length; i++)
            {
                this.flag[i] = -1;
            }
            this.tableType = -1;
            this.spCode = -1;
            this.tb = null;
            this.chapter = "";
            this.questionType = -1;
            this._wrongCount = 0;
            this._totalQuestions = 0;
        }
        /// <summary>
        /// Drops rows with no stored wrong answer from the in-memory table. i advances only when a
        /// row is kept, because Remove shifts later rows down. Removed rows leave the collection
        /// rather than being marked deleted, so a later save does not delete them from the
        /// database. Flag slots then line up with the filtered rows.
        /// </summary>
        public void initReviewQuestions()
        {
            int i = 0;
            while (i < this._tb.ds.Tables[0].Rows.Count)
            {
                if (this._tb.ds.Tables[0].Rows[i]["最后一次错选答案"].ToString().Equals(""))
                {
                    this._tb.ds.Tables[0].Rows.Remove(this._tb.ds.Tables[0].Rows[i]);
                }
                else
                {
                    i++;
                }
            }
        }
        /// <summary>
        /// Resets both columns on every row without saving; any exception stops the loop silently
        /// and leaves the rows partly reset.
        /// </summary>
        public void clearAllEnhance()
        {
            try
            {
                for (int i = 0; i < this._tb.ds.Tables[0].Rows.Count; i++)
                {
                    this._tb.ds.Tables[0].Rows[i]["强化练习"] = false;
                    this._tb.ds.Tables[0].Rows[i]["最后一次错选答案"] = "";
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Unlike clearAllEnhance, this keeps the practice flag, blanks only the stored wrong
        /// answer and saves at once.
        /// </summary>
        public void clearReviewFlag()
        {
            if (this._tb.ds.Tables[0] != null)
            {
                for (int i = 0; i < this._tb.ds.Tables[0].Rows.Count; i++)
                {
                    this._tb.ds.Tables[0].Rows[i]["最后一次错选答案"] = "";
                }
                this.updateDataSet();
            }
        }
    }
}
