using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DbProgress = DBMapper.IProgress;

namespace Utils.UI
{
    /// <summary>
    /// Serves both IProgressForm and DBMapper.IProgress. The paired methods drive the same
    /// controls.
    /// </summary>
    public class ProgressForm : Form, IProgressForm, DbProgress
    {
        /// <summary>
        /// Показывать каждыую сотую итерацию
        /// Так расходуется меньше времени     
        /// </summary>
        public int RefreshStep = 100;

        private bool stop_ = false;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ProgressBar subProgress;

        /// <summary>
        /// Образец конструктора формы прогресса
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Запуск индикатора
        /// Остановка кнопкой или достижением максимума
        /// Кнопки: Стоп - активна, Закрыть - погашена
        /// </summary>
        public void Start()
        {
            this.btnStop.Enabled = true;
            this.btnClose.Enabled = false;
            // Every setter pumps messages so the form repaints and Stop clicks get through while
            // the caller works in a loop on the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Задание заголовка статусной формы
        /// </summary>
        /// <param name="title">строка заголовка</param>
        /// <param name="args">Параметры форматирования</param>
        public void SetTitle(String title, params Object[] args)
        {
            // В строку
            this.Text = args == null || args.Length == 0 ? title : String.Format(title, args);
            Application.DoEvents();
        }

        /// <summary>
        /// Задание подзаголовка статусной формы
        /// </summary>
        /// <param name="text">строка для вывода в 14-д полужирным шрифте</param>
        /// <param name="args">Параметры форматирования</param>
        public void SetText(String text, params Object[] args)
        {
            // With no args the text is used as is, so braces in it are not read as format items.
            this.lblTitle.Text = args == null || args.Length == 0 ? text : String.Format(text, args);
            Application.DoEvents();
        }

        #region IMessageForm - Дополнения для совместимости с DbProgress
        /// <summary>
        /// Индикатор прерывания процесса - заменяет нажатие кнопки Стоп
        /// </summary>
        public bool NeedToStop
        {
            // Переходит в ложное состояние при опросе
            get
            {
                // Reading clears the flag, so one Stop click is reported to only one reader, once.
                bool result = stop_;
                stop_ = false;
                return result;
            }
        }
        /// <summary>
        /// Установка начальных значений прогрессора и процесса
        /// Ограничения процесса вынесены в отдельный метод: Range
        /// </summary>
        /// <param name="min">Минимально допустимое значение прогрессора</param>
        /// <param name="max">Максимально возможное значение прогрессора</param>
        public void SetRange(int min, int max)
        {
            this.pbProgress.Minimum = min;
            this.pbProgress.Maximum = max;
            // The value is reset to min. SetProgress must then stay within min..max, or
            // ProgressBar throws.
            this.pbProgress.Value = min;
            Application.DoEvents();
        }
        /// <summary>
        /// Установка текущего значения прогрессора и процесса
        /// </summary>
        /// <param name="val">Значение прогрессора и текущая задача процесса</param>
        public void SetProgress(int val)
        {
            this.pbProgress.Value = val;
            // Если достигли максимума - можно закрывать
            if (val == this.pbProgress.Maximum)
            {
                btnStop.Enabled = false;
                btnClose.Enabled = true;
            }
            Application.DoEvents();
        }
        /// <summary>
        /// Установка начальных значений подпрогрессора
        /// </summary>
        /// <param name="min">Минимально допустимое значение подпрогрессора</param>
        /// <param name="max">Максимально возможное значение подпрогрессора</param>
        public void SetSubRange(int min, int max)
        {
            this.subProgress.Minimum = min;
            this.subProgress.Maximum = max;
            this.subProgress.Value = min;
            Application.DoEvents();
        }
        /// <summary>
        /// Установка текущего значения подпрогрессора
        /// </summary>
        /// <param name="val">Значение подпрогрессора</param>
        public void SetSubProgress(int val)
        {
            this.subProgress.Value = val;
            Application.DoEvents();
        }

        /// <summary>
        /// Отображение текущей задачи (сообщения)
        /// В отличие от методов SetTitle и SetVal внося еще условие отображения
        /// Чтобы не погружать интерфейс события слишком часто
        /// </summary>
        /// <param name="text">Текущая задача (сообщение)</param>
        public void Message(String text)
        {
            // Text is refreshed only on multiples of RefreshStep. With 100, that is values 0, 100,
            // 200, and so on.
            if (this.pbProgress.Value % this.RefreshStep == 0)
                this.SetText(text);
        }
        #endregion
        /// <summary>
        /// Обработка закрытия формы статусной панели
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Обработка нажатия кнопки Стоп
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the running process must poll NeedToStop to stop.
            stop_ = true;
        }

        #region IProgressForm - Дополнения до полной совместимости с DbProgress
        /// <summary>
        /// Прерывание процесса путем закрытия окна
        /// </summary>
        public bool Abort()
        {
            // Closes the window and always reports success.
            Stop();
            return true;
        }

        /// <summary>
        /// Закрытие окна статус-бара
        /// </summary>
        public void Stop()
        {
            this.Close();
            Application.DoEvents();
        }

        /// <summary>
        /// Заглавие окна статус-бара.
        /// </summary>
        /// <param name="title">Задание заголовка статусной формы</param>
        public void Title(String title)
        {
            this.SetTitle(title);
        }

        /// <summary>
        /// Установка области прогресса
        /// в том числе в связи процесса
        /// </summary>
        /// <param name="min">Первое - дно</param>
        /// <param name="max">Второе - потолок</param>
        public void Range(int min, int max)
        {
            this.SetRange(min, max);
        }
        /// <summary>
        /// Вывод процесса в соответствии с положением курсора
        /// </summary>
        /// <param name="value">Величина прогрессора - текущее положение</param>
        public void Progress(int value)
        {
            this.SetProgress(value);
        }

        /// <summary>
        /// Индикация подпрогрессора
        /// </summary>
        public bool SubProgress
        {
            set
            {
                // Write only. The bar starts hidden, so callers must show it before sub-progress
                // is visible.
                this.subProgress.Visible = value;
            }
        }
        #endregion

        /// <summary>
        /// Освобождение используемых ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off and Close starts disabled, so the user can close the form only after
        /// progress reaches Maximum.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.subProgress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(0, 24);
            this.lblTitle.TabIndex = 0;
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(3, 60);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(531, 23);
            this.pbProgress.TabIndex = 1;
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(335, 124);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnClose
            // 
            this.btnClose.Enabled = false;
            this.btnClose.Location = new System.Drawing.Point(431, 124);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // subProgress
            // 
            this.subProgress.BackColor = System.Drawing.SystemColors.Control;
            this.subProgress.ForeColor = System.Drawing.Color.Red;
            this.subProgress.Location = new System.Drawing.Point(3, 89);
            this.subProgress.Name = "subProgress";
            this.subProgress.Size = new System.Drawing.Size(531, 15);
            this.subProgress.TabIndex = 4;
            this.subProgress.Visible = false;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 159);
            this.ControlBox = false;
            this.Controls.Add(this.subProgress);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
