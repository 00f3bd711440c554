/*
 * Dialog that edits four optional integer point numbers used when a source is cut from a ready
 * array. The constructor copies the current Settings values into the text boxes. OK parses all
 * four fields, and only if each one is empty or an integer does it store them in Settings, pass
 * them as name–value rows to Settings.Setting_change, and close with DialogResult.OK. Closing the
 * window any other way leaves Settings unchanged.
 */
using System;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    /// <summary>
    /// Окно вырезания источника из готового массива: номера точек левого и правого нулей,
    /// кульминации и длина источника в точках. Поля заполняются из Settings; по кнопке OK значения
    /// записываются в Settings и в файл настроек. Пустое поле означает, что значение не задано
    /// (null), и его определяет конструктор источника.
    /// </summary>
    public partial class Manual_source_cutting_Form : Form
    {
        public Manual_source_cutting_Form()
        {
            // InitializeComponent must run first, because the text boxes below are created there
            // and are null before it.
            InitializeComponent();
            // Незаданное значение (null) дает пустую строку.
            Left_zero_number_textBox.Text = Settings.manual_left_zero_number.ToString();
            Right_zero_number_textBox.Text = Settings.manual_right_zero_number.ToString();
            Center_number_textBox.Text = Settings.manual_center_number.ToString();
            Source_lenght_point_textBox.Text = Settings.manual_source_lenght_point.ToString();
        }

        private void OK_button_Click(object sender, EventArgs e)
        {
            // Fields are parsed in screen order, and the first bad one ends the handler, so later
            // fields go unchecked and nothing is saved. Settings is written only after all four
            // succeed, never partly.
            int? left_zero_number, right_zero_number, center_number, source_lenght_point;
            // Поле, которое не читается как целое число, оставляет окно открытым.
            if (!Number_from_textBox(Left_zero_number_textBox, Left_zero_number_label, out left_zero_number)) return;
            if (!Number_from_textBox(Right_zero_number_textBox, Right_zero_number_label, out right_zero_number)) return;
            if (!Number_from_textBox(Center_number_textBox, Center_number_label, out center_number)) return;
            if (!Number_from_textBox(Source_lenght_point_textBox, Source_lenght_point_label, out source_lenght_point)) return;

            Settings.manual_left_zero_number = left_zero_number;
            Settings.manual_right_zero_number = right_zero_number;
            Settings.manual_center_number = center_number;
            Settings.manual_source_lenght_point = source_lenght_point;

            // Незаданное значение пишется пустым, и Setting_load при следующем запуске его не
            // присваивает, так что оно остается null.
            string[,] setting_mass = new string[4, 2];
            setting_mass[0, 0] = "manual_left_zero_number";
            setting_mass[0, 1] = left_zero_number.ToString();
            setting_mass[1, 0] = "manual_right_zero_number";
            setting_mass[1, 1] = right_zero_number.ToString();
            setting_mass[2, 0] = "manual_center_number";
            setting_mass[2, 1] = center_number.ToString();
            setting_mass[3, 0] = "manual_source_lenght_point";
            setting_mass[3, 1] = source_lenght_point.ToString();
            Settings.Setting_change(setting_mass);

            // Setting DialogResult tells a caller of ShowDialog that the values were accepted.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Читает целое число из поля. Пустое поле дает null; текст, не являющийся целым числом,
        /// вызывает сообщение и возвращает false.
        /// </summary>
        private bool Number_from_textBox(TextBox text_box, Label label, out int? number)
        {
            // number is assigned first because an out parameter must be set on every return path,
            // including the early return for an empty field.
            number = null;
            // Trim makes a field of only spaces count as empty: "   " gives null and true.
            string text = text_box.Text.Trim();
            if (text == "") return true;
            try
            {
                // int.Parse rejects text such as "1.5" or "1 000" and throws on values beyond the
                // int range such as 3000000000; the catch turns every such failure into the
                // message below.
                number = int.Parse(text);
            }
            catch
            {
                // The label text names the field, and the text is quoted as typed, untrimmed.
                MessageBox.Show(string.Concat("В поле '", label.Text, "' введено '", text_box.Text, "', что не может быть интерпретировано как целое число. Введите целое число или оставьте поле пустым."));
                return false;
            }
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Description_label = new System.Windows.Forms.Label();
            this.Left_zero_number_label = new System.Windows.Forms.Label();
            this.Left_zero_number_textBox = new System.Windows.Forms.TextBox();
            this.Right_zero_number_label = new System.Windows.Forms.Label();
            this.Right_zero_number_textBox = new System.Windows.Forms.TextBox();
            this.Center_number_label = new System.Windows.Forms.Label();
            this.Center_number_textBox = new System.Windows.Forms.TextBox();
            this.Source_lenght_point_label = new System.Windows.Forms.Label();
            this.Source_lenght_point_textBox = new System.Windows.Forms.TextBox();
            this.OK_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Description_label
            // 
            this.Description_label.Location = new System.Drawing.Point(12, 9);
            this.Description_label.Name = "Description_label";
            this.Description_label.Size = new System.Drawing.Size(330, 30);
            this.Description_label.TabIndex = 0;
            this.Description_label.Text = "Номера точек отсчитываются от начала массива. Пустое поле - значение не задано.";
            // 
            // Left_zero_number_label
            // 
            this.Left_zero_number_label.AutoSize = true;
            this.Left_zero_number_label.Location = new System.Drawing.Point(12, 50);
            this.Left_zero_number_label.Name = "Left_zero_number_label";
            this.Left_zero_number_label.Size = new System.Drawing.Size(140, 13);
            this.Left_zero_number_label.TabIndex = 1;
            this.Left_zero_number_label.Text = "Номер точки левого нуля";
            // 
            // Left_zero_number_textBox
            // 
            this.Left_zero_number_textBox.Location = new System.Drawing.Point(222, 47);
            this.Left_zero_number_textBox.Name = "Left_zero_number_textBox";
            this.Left_zero_number_textBox.Size = new System.Drawing.Size(120, 20);
            this.Left_zero_number_textBox.TabIndex = 2;
            // 
            // Right_zero_number_label
            // 
            this.Right_zero_number_label.AutoSize = true;
            this.Right_zero_number_label.Location = new System.Drawing.Point(12, 80);
            this.Right_zero_number_label.Name = "Right_zero_number_label";
            this.Right_zero_number_label.Size = new System.Drawing.Size(146, 13);
            this.Right_zero_number_label.TabIndex = 3;
            this.Right_zero_number_label.Text = "Номер точки правого нуля";
            // 
            // Right_zero_number_textBox
            // 
            this.Right_zero_number_textBox.Location = new System.Drawing.Point(222, 77);
            this.Right_zero_number_textBox.Name = "Right_zero_number_textBox";
            this.Right_zero_number_textBox.Size = new System.Drawing.Size(120, 20);
            this.Right_zero_number_textBox.TabIndex = 4;
            // 
            // Center_number_label
            // 
            this.Center_number_label.AutoSize = true;
            this.Center_number_label.Location = new System.Drawing.Point(12, 110);
            this.Center_number_label.Name = "Center_number_label";
            this.Center_number_label.Size = new System.Drawing.Size(145, 13);
            this.Center_number_label.TabIndex = 5;
            this.Center_number_label.Text = "Номер точки кульминации";
            // 
            // Center_number_textBox
            // 
            this.Center_number_textBox.Location = new System.Drawing.Point(222, 107);
            this.Center_number_textBox.Name = "Center_number_textBox";
            this.Center_number_textBox.Size = new System.Drawing.Size(120, 20);
            this.Center_number_textBox.TabIndex = 6;
            // 
            // Source_lenght_point_label
            // 
            this.Source_lenght_point_label.AutoSize = true;
            this.Source_lenght_point_label.Location = new System.Drawing.Point(12, 140);
            this.Source_lenght_point_label.Name = "Source_lenght_point_label";
            this.Source_lenght_point_label.Size = new System.Drawing.Size(150, 13);
            this.Source_lenght_point_label.TabIndex = 7;
            this.Source_lenght_point_label.Text = "Длина источника в точках";
            // 
            // Source_lenght_point_textBox
            // 
            this.Source_lenght_point_textBox.Location = new System.Drawing.Point(222, 137);
            this.Source_lenght_point_textBox.Name = "Source_lenght_point_textBox";
            this.Source_lenght_point_textBox.Size = new System.Drawing.Size(120, 20);
            this.Source_lenght_point_textBox.TabIndex = 8;
            // 
            // OK_button
            // 
            this.OK_button.Location = new System.Drawing.Point(267, 172);
            this.OK_button.Name = "OK_button";
            this.OK_button.Size = new System.Drawing.Size(75, 23);
            this.OK_button.TabIndex = 9;
            this.OK_button.Text = "OK";
            this.OK_button.UseVisualStyleBackColor = true;
            this.OK_button.Click += new System.EventHandler(this.OK_button_Click);
            // 
            // Manual_source_cutting_Form
            // 
            this.AcceptButton = this.OK_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 207);
            this.Controls.Add(this.Description_label);
            this.Controls.Add(this.Left_zero_number_label);
            this.Controls.Add(this.Left_zero_number_textBox);
            this.Controls.Add(this.Right_zero_number_label);
            this.Controls.Add(this.Right_zero_number_textBox);
            this.Controls.Add(this.Center_number_label);
            this.Controls.Add(this.Center_number_textBox);
            this.Controls.Add(this.Source_lenght_point_label);
            this.Controls.Add(this.Source_lenght_point_textBox);
            this.Controls.Add(this.OK_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Manual_source_cutting_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Вырезание источника из готового массива";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The labels are kept as fields because their text names the field in the error message of
        /// Number_from_textBox.
        /// </summary>
        private System.Windows.Forms.Label Description_label;
        private System.Windows.Forms.Label Left_zero_number_label;
        private System.Windows.Forms.TextBox Left_zero_number_textBox;
        private System.Windows.Forms.Label Right_zero_number_label;
        private System.Windows.Forms.TextBox Right_zero_number_textBox;
        private System.Windows.Forms.Label Center_number_label;
        private System.Windows.Forms.TextBox Center_number_textBox;
        private System.Windows.Forms.Label Source_lenght_point_label;
        private System.Windows.Forms.TextBox Source_lenght_point_textBox;
        private System.Windows.Forms.Button OK_button;
    }
}
