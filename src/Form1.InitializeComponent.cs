namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl_main = new System.Windows.Forms.TabControl();
            this.General_tabPage = new System.Windows.Forms.TabPage();
            this.source_cutting_tabPage = new System.Windows.Forms.TabPage();
            this.Data_type_groupBox = new System.Windows.Forms.GroupBox();
            this.Short_data_radiobutton = new System.Windows.Forms.RadioButton();
            this.RK16_radioButton = new System.Windows.Forms.RadioButton();
            this.Regime_groupBox = new System.Windows.Forms.GroupBox();
            this.CME_tracing_radioButton = new System.Windows.Forms.RadioButton();
            this.Cutting_and_processing_sourse_radioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.CME_velocity_radioButton = new System.Windows.Forms.RadioButton();
            this.Setting_status_lable = new System.Windows.Forms.Label();
            this.source_processing_tabPage = new System.Windows.Forms.TabPage();
            this.CME_tracing_tabePage = new System.Windows.Forms.TabPage();
            this.CME_velocity_tabPage = new System.Windows.Forms.TabPage();
            this.end_day_textBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.source_cutting_mode_selector_groupBox = new System.Windows.Forms.GroupBox();
            this.cutting_from_alpha_and_delta_radioButton = new System.Windows.Forms.RadioButton();
            this.cutting_from_ready_array_radioButton = new System.Windows.Forms.RadioButton();
            this.cutting_from_culmination_point_and_beam_number_radioButton = new System.Windows.Forms.RadioButton();
            this.cutting_from_ready_array_help_button = new System.Windows.Forms.Button();
            this.source_list_format_help_button = new System.Windows.Forms.Button();
            this.Day_selector_groupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.year_description_label = new System.Windows.Forms.Label();
            this.coordinate_year_textBox = new System.Windows.Forms.TextBox();
            this.coordinate_description_label = new System.Windows.Forms.Label();
            this.Flux_checkBox = new System.Windows.Forms.CheckBox();
            this.Classic_scint_index_checkBox = new System.Windows.Forms.CheckBox();
            this.Classic_scint_index_help_button = new System.Windows.Forms.Button();
            this.Flux_help_button = new System.Windows.Forms.Button();
            this.Scint_index_from_partial_fragment_help_button = new System.Windows.Forms.Button();
            this.Scint_index_from_partial_fragment_checkBox = new System.Windows.Forms.CheckBox();
            this.Asymmetry_coefficient_help_button = new System.Windows.Forms.Button();
            this.Assimetry_coefficient_checkBox = new System.Windows.Forms.CheckBox();
            this.Scint_index_from_power_spectrum_help_button = new System.Windows.Forms.Button();
            this.Scint_index_from_power_spectrum_checkBox = new System.Windows.Forms.CheckBox();
            this.Size_and_turbulence_index_checkBox = new System.Windows.Forms.CheckBox();
            this.Writing_of_source_checkBox = new System.Windows.Forms.CheckBox();
            this.Size_and_turbulence_help_button = new System.Windows.Forms.Button();
            this.Picture_of_source_checkBox = new System.Windows.Forms.CheckBox();
            this.Spectr_to_file_checkBox = new System.Windows.Forms.CheckBox();
            this.button13 = new System.Windows.Forms.Button();
            this.Way_to_result_directory_button = new System.Windows.Forms.Button();
            this.Size_and_turbulence_index_groupBox = new System.Windows.Forms.GroupBox();
            this.Turbulence_index_radioButton = new System.Windows.Forms.RadioButton();
            this.Angle_size_or_turbulence_label = new System.Windows.Forms.Label();
            this.Angle_size_radioButton = new System.Windows.Forms.RadioButton();
            this.Setting_reset_button = new System.Windows.Forms.Button();
            this.Start_button = new System.Windows.Forms.Button();
            this.Median_filter_help_button = new System.Windows.Forms.Button();
            this.median_filter_checkBox = new System.Windows.Forms.CheckBox();
            this.Data_selector_groupBox = new System.Windows.Forms.GroupBox();
            this.Search_of_source_in_all_files_radioButton = new System.Windows.Forms.RadioButton();
            this.File_selector_by_date_from_form_radioButton = new System.Windows.Forms.RadioButton();
            this.source_name_checkBox = new System.Windows.Forms.CheckBox();
            this.File_selector_groupBox = new System.Windows.Forms.GroupBox();
            this.Manual_file_selector_radioButton = new System.Windows.Forms.RadioButton();
            this.File_selector_button = new System.Windows.Forms.Button();
            this.begin_year_textBox = new System.Windows.Forms.TextBox();
            this.begin_month_textBox = new System.Windows.Forms.TextBox();
            this.begin_day_textBox = new System.Windows.Forms.TextBox();
            this.end_year_textBox = new System.Windows.Forms.TextBox();
            this.end_month_textBox = new System.Windows.Forms.TextBox();
            this.Band_number_listBox = new System.Windows.Forms.ListBox();
            this.Band_number_label = new System.Windows.Forms.Label();
            this.Svertka_regime_label = new System.Windows.Forms.Label();
            this.Svertka_regime_listBox = new System.Windows.Forms.ListBox();
            this.Standart_way_radioButton = new System.Windows.Forms.RadioButton();
            this.Paraneter_count_checkBox = new System.Windows.Forms.CheckBox();
            this.Type_relation_groupBox = new System.Windows.Forms.GroupBox();
            this.Difference_radioButton = new System.Windows.Forms.RadioButton();
            this.Ratio_radioButton = new System.Windows.Forms.RadioButton();
            this.Type_parameter_groupBox = new System.Windows.Forms.GroupBox();
            this.Classic_scint_index_radioButton = new System.Windows.Forms.RadioButton();
            this.Scint_index_from_spectrum_radioButton = new System.Windows.Forms.RadioButton();
            this.Scint_index_from_fragments_radioButton = new System.Windows.Forms.RadioButton();
            this.Kelvin_radioButton = new System.Windows.Forms.RadioButton();
            this.Jan_radioButton = new System.Windows.Forms.RadioButton();
            this.Map_drawing_groupBox = new System.Windows.Forms.GroupBox();
            this.Map_drawing_checkBox = new System.Windows.Forms.CheckBox();
            this.Automatic_source_select_checkBox = new System.Windows.Forms.CheckBox();
            this.Manual_source_choise_checkBox = new System.Windows.Forms.CheckBox();
            this.Color_groupBox = new System.Windows.Forms.GroupBox();
            this.Red_checkBox = new System.Windows.Forms.CheckBox();
            this.Parameter_label = new System.Windows.Forms.Label();
            this.Color_label = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Red_textBox = new System.Windows.Forms.TextBox();
            this.Green_checkBox = new System.Windows.Forms.CheckBox();
            this.Blue_checkBox = new System.Windows.Forms.CheckBox();
            this.Green_max_textBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.Green_min_textBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Blue_min_textBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.Black_textBox = new System.Windows.Forms.TextBox();
            this.Black_checkBox = new System.Windows.Forms.CheckBox();
            this.Blue_max_textBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Green_is_marker_checkBox = new System.Windows.Forms.CheckBox();
            this.Red_is_marker_checkBox = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.Elong_limit_checkBox = new System.Windows.Forms.CheckBox();
            this.Black_is_marker_checkBox = new System.Windows.Forms.CheckBox();
            this.Blue_is_marker_checkBox = new System.Windows.Forms.CheckBox();
            this.Max_elong_textBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.Min_elong_textBox = new System.Windows.Forms.TextBox();
            this.Event_checkBox = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.Min_source_quantity_for_event_textBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.CME_tracing_help_button = new System.Windows.Forms.Button();
            this.Elongation_checkBox = new System.Windows.Forms.CheckBox();
            this.Theoretical_spectra_button = new System.Windows.Forms.Button();
            this.Angle_size_or_turbulence_parameter_listBox = new System.Windows.Forms.ListBox();
            this.Others_tab_Page = new System.Windows.Forms.TabPage();
            this.Others_groupBox = new System.Windows.Forms.GroupBox();
            this.Others_elongation_count_checkBox = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.Others_precess_count_checkBox = new System.Windows.Forms.CheckBox();
            this.Others_radioButton = new System.Windows.Forms.RadioButton();
            this.Count_groupBox = new System.Windows.Forms.GroupBox();
            this.Sigma_in_right_zero_checkBox = new System.Windows.Forms.CheckBox();
            this.Sigma_in_left_zero_checkBox = new System.Windows.Forms.CheckBox();
            this.Sigma_in_center_checkBox = new System.Windows.Forms.CheckBox();
            this.Count_culmination_and_beam_groupBox = new System.Windows.Forms.GroupBox();
            this.Count_culmination_and_beam_checkBox = new System.Windows.Forms.CheckBox();
            this.Others_by_dates_radioButton = new System.Windows.Forms.RadioButton();
            this.Others_by_sources_radioButton = new System.Windows.Forms.RadioButton();
            this.Source_picture_tabPage = new System.Windows.Forms.TabPage();
            this.Scint_index_in_picture_groupBox = new System.Windows.Forms.GroupBox();
            this.None_scint_index_in_picture_radioButton = new System.Windows.Forms.RadioButton();
            this.Scint_index_form_fragment_in_picture_radioButton = new System.Windows.Forms.RadioButton();
            this.Classic_scint_index_in_picture_radioButton = new System.Windows.Forms.RadioButton();
            this.Picture_of_sourse_groupBox = new System.Windows.Forms.GroupBox();
            this.Theoretical_spectra_groupBox = new System.Windows.Forms.GroupBox();
            this.Any_theoretical_spectr_button = new System.Windows.Forms.Button();
            this.None_theoretical_spectr_radioButton = new System.Windows.Forms.RadioButton();
            this.Any_theoretical_spectr_radiobutton = new System.Windows.Forms.RadioButton();
            this.Optimal_theoretical_spectr_radioButton = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.Averaging_in_picture_textBox = new System.Windows.Forms.TextBox();
            this.Averaging_in_picture_checkBox = new System.Windows.Forms.CheckBox();
            this.Marking_checkBox = new System.Windows.Forms.CheckBox();
            this.button11 = new System.Windows.Forms.Button();
            this.Spectr_drowing_checkBox = new System.Windows.Forms.CheckBox();
            this.Source_part_in_picture_textBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.Picture_height_from_sourcse_radioButton = new System.Windows.Forms.RadioButton();
            this.Picture_height_from_signal_radioButton = new System.Windows.Forms.RadioButton();
            this.Additional_groupBox = new System.Windows.Forms.GroupBox();
            this.Sigma_help_button = new System.Windows.Forms.Button();
            this.Velocity_by_break_frequency_checkBox = new System.Windows.Forms.CheckBox();
            this.Break_frequency_checkBox = new System.Windows.Forms.CheckBox();
            this.Angle_size_and_turbulence_help_button = new System.Windows.Forms.Button();
            this.Break_frequency_help_button = new System.Windows.Forms.Button();
            this.Velocity_by_break_frequency_help_button = new System.Windows.Forms.Button();
            this.Velocity_from_theoretical_spectrum_checkBox = new System.Windows.Forms.CheckBox();
            this.Break_freaquency_drowing_checkBox = new System.Windows.Forms.CheckBox();
            this.Heliolatitude_of_aim_point_checkBox = new System.Windows.Forms.CheckBox();
            this.Heliolatitude_of_source_checkBox = new System.Windows.Forms.CheckBox();
            this.Marking_spectrum_fragment_checkBox = new System.Windows.Forms.CheckBox();
            this.Scint_index_from_power_spectrum_in_picture_radioButton = new System.Windows.Forms.RadioButton();
            this.Dates_from_file_radioButton = new System.Windows.Forms.RadioButton();
            this.Theoretical_spectrum_to_file_checkBox = new System.Windows.Forms.CheckBox();
            this.Spectrum_groupBox = new System.Windows.Forms.GroupBox();
            this.Hz_textBox = new System.Windows.Forms.TextBox();
            this.Spectrum_cut_checkBox = new System.Windows.Forms.CheckBox();
            this.Spectrum_point_quantity_label = new System.Windows.Forms.Label();
            this.Spectrum_cat_help_button = new System.Windows.Forms.Button();
            this.Spectrum_point_quantity_help_button = new System.Windows.Forms.Button();
            this.Spectrum_point_quantity_textBox = new System.Windows.Forms.TextBox();
            this.Data_type_help_button = new System.Windows.Forms.Button();
            this.Long_data_radioButton = new System.Windows.Forms.RadioButton();
            this.Add_beam_groupBox = new System.Windows.Forms.GroupBox();
            this.Always_add_beam_cutting_radioButton = new System.Windows.Forms.RadioButton();
            this.Never_add_beam_cutting_radioButton = new System.Windows.Forms.RadioButton();
            this.label19 = new System.Windows.Forms.Label();
            this.Add_beam_distance_textBox = new System.Windows.Forms.TextBox();
            this.By_distance_add_beam_cutting_radioButton = new System.Windows.Forms.RadioButton();
            this.Calibration_tabPage = new System.Windows.Forms.TabPage();
            this.Calibration_groupBox = new System.Windows.Forms.GroupBox();
            this.Calibration_no_radioButton = new System.Windows.Forms.RadioButton();
            this.Calibration_yes_radioButton = new System.Windows.Forms.RadioButton();
            this.Calibration_rectangles_groupBox = new System.Windows.Forms.GroupBox();
            this.Standart_rectangle_radioButton = new System.Windows.Forms.RadioButton();
            this.Calibration_method_groupBox = new System.Windows.Forms.GroupBox();
            this.Calibration_by_rectancle_checkBox = new System.Windows.Forms.CheckBox();
            this.Rectangle_by_file_radioButton = new System.Windows.Forms.RadioButton();
            this.Calibration_by_sources_checkBox = new System.Windows.Forms.CheckBox();
            this.Rectangle_drowing_checkBox = new System.Windows.Forms.CheckBox();
            this.Rectangle_search_groupBox = new System.Windows.Forms.GroupBox();
            this.All_rectangle_radioButton = new System.Windows.Forms.RadioButton();
            this.Only_not_standart_rectangle_radioButton = new System.Windows.Forms.RadioButton();
            this.None_rectangle_search_radioButton = new System.Windows.Forms.RadioButton();
            this.Source_calibration_groupBox = new System.Windows.Forms.GroupBox();
            this.Calibration_list_reading_checkBox = new System.Windows.Forms.CheckBox();
            this.Calibration_source_info_checkBox = new System.Windows.Forms.CheckBox();
            this.Calibration_source_drowing_checkBox = new System.Windows.Forms.CheckBox();
            this.Calibration_sources_print_checkBox = new System.Windows.Forms.CheckBox();
            this.TabControl_main.SuspendLayout();
            this.General_tabPage.SuspendLayout();
            this.source_cutting_tabPage.SuspendLayout();
            this.Data_type_groupBox.SuspendLayout();
            this.Regime_groupBox.SuspendLayout();
            this.source_processing_tabPage.SuspendLayout();
            this.CME_tracing_tabePage.SuspendLayout();
            this.CME_velocity_tabPage.SuspendLayout();
            this.source_cutting_mode_selector_groupBox.SuspendLayout();
            this.Day_selector_groupBox.SuspendLayout();
            this.Size_and_turbulence_index_groupBox.SuspendLayout();
            this.Data_selector_groupBox.SuspendLayout();
            this.File_selector_groupBox.SuspendLayout();
            this.Type_relation_groupBox.SuspendLayout();
            this.Type_parameter_groupBox.SuspendLayout();
            this.Map_drawing_groupBox.SuspendLayout();
            this.Color_groupBox.SuspendLayout();
            this.Others_tab_Page.SuspendLayout();
            this.Others_groupBox.SuspendLayout();
            this.Count_groupBox.SuspendLayout();
            this.Count_culmination_and_beam_groupBox.SuspendLayout();
            this.Source_picture_tabPage.SuspendLayout();
            this.Scint_index_in_picture_groupBox.SuspendLayout();
            this.Picture_of_sourse_groupBox.SuspendLayout();
            this.Theoretical_spectra_groupBox.SuspendLayout();
            this.Additional_groupBox.SuspendLayout();
            this.Spectrum_groupBox.SuspendLayout();
            this.Add_beam_groupBox.SuspendLayout();
            this.Calibration_tabPage.SuspendLayout();
            this.Calibration_groupBox.SuspendLayout();
            this.Calibration_rectangles_groupBox.SuspendLayout();
            this.Calibration_method_groupBox.SuspendLayout();
            this.Rectangle_search_groupBox.SuspendLayout();
            this.Source_calibration_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl_main
            // 
            this.TabControl_main.Controls.Add(this.General_tabPage);
            this.TabControl_main.Controls.Add(this.source_cutting_tabPage);
            this.TabControl_main.Controls.Add(this.source_processing_tabPage);
            this.TabControl_main.Controls.Add(this.CME_tracing_tabePage);
            this.TabControl_main.Controls.Add(this.CME_velocity_tabPage);
            this.TabControl_main.Controls.Add(this.Others_tab_Page);
            this.TabControl_main.Controls.Add(this.Source_picture_tabPage);
            this.TabControl_main.Controls.Add(this.Calibration_tabPage);
            this.TabControl_main.Location = new System.Drawing.Point(12, 12);
            this.TabControl_main.Name = "TabControl_main";
            this.TabControl_main.SelectedIndex = 0;
            this.TabControl_main.Size = new System.Drawing.Size(976, 640);
            this.TabControl_main.TabIndex = 0;
            // 
            // General_tabPage
            // 
            this.General_tabPage.Controls.Add(this.Data_type_groupBox);
            this.General_tabPage.Controls.Add(this.Regime_groupBox);
            this.General_tabPage.Controls.Add(this.label1);
            this.General_tabPage.Controls.Add(this.Way_to_result_directory_button);
            this.General_tabPage.Controls.Add(this.Setting_reset_button);
            this.General_tabPage.Controls.Add(this.Setting_status_lable);
            this.General_tabPage.Location = new System.Drawing.Point(4, 22);
            this.General_tabPage.Name = "General_tabPage";
            this.General_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.General_tabPage.Size = new System.Drawing.Size(968, 614);
            this.General_tabPage.TabIndex = 0;
            this.General_tabPage.Text = "Общие";
            this.General_tabPage.UseVisualStyleBackColor = true;
            // 
            // Data_type_groupBox
            // 
            this.Data_type_groupBox.Controls.Add(this.Short_data_radiobutton);
            this.Data_type_groupBox.Controls.Add(this.Long_data_radioButton);
            this.Data_type_groupBox.Controls.Add(this.RK16_radioButton);
            this.Data_type_groupBox.Controls.Add(this.Data_type_help_button);
            this.Data_type_groupBox.Location = new System.Drawing.Point(10, 10);
            this.Data_type_groupBox.Name = "Data_type_groupBox";
            this.Data_type_groupBox.Size = new System.Drawing.Size(330, 110);
            this.Data_type_groupBox.TabIndex = 0;
            this.Data_type_groupBox.Text = "Тип данных";
            // 
            // Short_data_radiobutton
            // 
            this.Short_data_radiobutton.AutoSize = true;
            this.Short_data_radiobutton.Location = new System.Drawing.Point(15, 25);
            this.Short_data_radiobutton.Name = "Short_data_radiobutton";
            this.Short_data_radiobutton.Size = new System.Drawing.Size(150, 17);
            this.Short_data_radiobutton.TabIndex = 0;
            this.Short_data_radiobutton.TabStop = true;
            this.Short_data_radiobutton.Text = "Короткие данные БСА-3";
            this.Short_data_radiobutton.UseVisualStyleBackColor = true;
            // 
            // Long_data_radioButton
            // 
            this.Long_data_radioButton.AutoSize = true;
            this.Long_data_radioButton.Location = new System.Drawing.Point(15, 50);
            this.Long_data_radioButton.Name = "Long_data_radioButton";
            this.Long_data_radioButton.Size = new System.Drawing.Size(144, 17);
            this.Long_data_radioButton.TabIndex = 1;
            this.Long_data_radioButton.TabStop = true;
            this.Long_data_radioButton.Text = "Длинные данные БСА-3";
            this.Long_data_radioButton.UseVisualStyleBackColor = true;
            // 
            // RK16_radioButton
            // 
            this.RK16_radioButton.AutoSize = true;
            this.RK16_radioButton.Location = new System.Drawing.Point(15, 75);
            this.RK16_radioButton.Name = "RK16_radioButton";
            this.RK16_radioButton.Size = new System.Drawing.Size(137, 17);
            this.RK16_radioButton.TabIndex = 2;
            this.RK16_radioButton.TabStop = true;
            this.RK16_radioButton.Text = "Данные RK16 (БСА-2)";
            this.RK16_radioButton.UseVisualStyleBackColor = true;
            // 
            // Data_type_help_button
            // 
            this.Data_type_help_button.Location = new System.Drawing.Point(290, 20);
            this.Data_type_help_button.Name = "Data_type_help_button";
            this.Data_type_help_button.Size = new System.Drawing.Size(25, 23);
            this.Data_type_help_button.TabIndex = 3;
            this.Data_type_help_button.Text = "?";
            this.Data_type_help_button.UseVisualStyleBackColor = true;
            // 
            // Regime_groupBox
            // 
            this.Regime_groupBox.Controls.Add(this.Cutting_and_processing_sourse_radioButton);
            this.Regime_groupBox.Controls.Add(this.CME_tracing_radioButton);
            this.Regime_groupBox.Controls.Add(this.CME_velocity_radioButton);
            this.Regime_groupBox.Controls.Add(this.Others_radioButton);
            this.Regime_groupBox.Location = new System.Drawing.Point(360, 10);
            this.Regime_groupBox.Name = "Regime_groupBox";
            this.Regime_groupBox.Size = new System.Drawing.Size(360, 135);
            this.Regime_groupBox.TabIndex = 1;
            this.Regime_groupBox.Text = "Режим работы";
            // 
            // Cutting_and_processing_sourse_radioButton
            // 
            this.Cutting_and_processing_sourse_radioButton.AutoSize = true;
            this.Cutting_and_processing_sourse_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Cutting_and_processing_sourse_radioButton.Name = "Cutting_and_processing_sourse_radioButton";
            this.Cutting_and_processing_sourse_radioButton.Size = new System.Drawing.Size(218, 17);
            this.Cutting_and_processing_sourse_radioButton.TabIndex = 0;
            this.Cutting_and_processing_sourse_radioButton.TabStop = true;
            this.Cutting_and_processing_sourse_radioButton.Text = "Вырезание и обработка источников";
            this.Cutting_and_processing_sourse_radioButton.UseVisualStyleBackColor = true;
            // 
            // CME_tracing_radioButton
            // 
            this.CME_tracing_radioButton.AutoSize = true;
            this.CME_tracing_radioButton.Location = new System.Drawing.Point(15, 50);
            this.CME_tracing_radioButton.Name = "CME_tracing_radioButton";
            this.CME_tracing_radioButton.Size = new System.Drawing.Size(119, 17);
            this.CME_tracing_radioButton.TabIndex = 1;
            this.CME_tracing_radioButton.TabStop = true;
            this.CME_tracing_radioButton.Text = "Отслеживание СМЕ";
            this.CME_tracing_radioButton.UseVisualStyleBackColor = true;
            // 
            // CME_velocity_radioButton
            // 
            this.CME_velocity_radioButton.AutoSize = true;
            this.CME_velocity_radioButton.Location = new System.Drawing.Point(15, 75);
            this.CME_velocity_radioButton.Name = "CME_velocity_radioButton";
            this.CME_velocity_radioButton.Size = new System.Drawing.Size(137, 17);
            this.CME_velocity_radioButton.TabIndex = 2;
            this.CME_velocity_radioButton.TabStop = true;
            this.CME_velocity_radioButton.Text = "Карта скоростей СМЕ";
            this.CME_velocity_radioButton.UseVisualStyleBackColor = true;
            // 
            // Others_radioButton
            // 
            this.Others_radioButton.AutoSize = true;
            this.Others_radioButton.Location = new System.Drawing.Point(15, 100);
            this.Others_radioButton.Name = "Others_radioButton";
            this.Others_radioButton.Size = new System.Drawing.Size(125, 17);
            this.Others_radioButton.TabIndex = 3;
            this.Others_radioButton.TabStop = true;
            this.Others_radioButton.Text = "Прочие вычисления";
            this.Others_radioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 165);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(473, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Настройки сохраняются в файл settings при нажатии на кнопку «Начать работу».";
            // 
            // Way_to_result_directory_button
            // 
            this.Way_to_result_directory_button.Location = new System.Drawing.Point(10, 195);
            this.Way_to_result_directory_button.Name = "Way_to_result_directory_button";
            this.Way_to_result_directory_button.Size = new System.Drawing.Size(220, 25);
            this.Way_to_result_directory_button.TabIndex = 3;
            this.Way_to_result_directory_button.Text = "Папка для результатов";
            this.Way_to_result_directory_button.UseVisualStyleBackColor = true;
            this.Way_to_result_directory_button.Click += new System.EventHandler(this.Way_to_result_directory_button_Click);
            // 
            // Setting_reset_button
            // 
            this.Setting_reset_button.Location = new System.Drawing.Point(10, 230);
            this.Setting_reset_button.Name = "Setting_reset_button";
            this.Setting_reset_button.Size = new System.Drawing.Size(220, 25);
            this.Setting_reset_button.TabIndex = 4;
            this.Setting_reset_button.Text = "Сбросить настройки";
            this.Setting_reset_button.UseVisualStyleBackColor = true;
            // 
            // Setting_status_lable
            // 
            this.Setting_status_lable.AutoSize = true;
            this.Setting_status_lable.Location = new System.Drawing.Point(10, 270);
            this.Setting_status_lable.Name = "Setting_status_lable";
            this.Setting_status_lable.Size = new System.Drawing.Size(0, 13);
            this.Setting_status_lable.TabIndex = 5;
            this.Setting_status_lable.Text = "";
            // 
            // source_cutting_tabPage
            // 
            this.source_cutting_tabPage.Controls.Add(this.source_cutting_mode_selector_groupBox);
            this.source_cutting_tabPage.Controls.Add(this.coordinate_description_label);
            this.source_cutting_tabPage.Controls.Add(this.coordinate_year_textBox);
            this.source_cutting_tabPage.Controls.Add(this.year_description_label);
            this.source_cutting_tabPage.Controls.Add(this.Day_selector_groupBox);
            this.source_cutting_tabPage.Controls.Add(this.Data_selector_groupBox);
            this.source_cutting_tabPage.Controls.Add(this.File_selector_groupBox);
            this.source_cutting_tabPage.Controls.Add(this.Add_beam_groupBox);
            this.source_cutting_tabPage.Location = new System.Drawing.Point(4, 22);
            this.source_cutting_tabPage.Name = "source_cutting_tabPage";
            this.source_cutting_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.source_cutting_tabPage.Size = new System.Drawing.Size(968, 614);
            this.source_cutting_tabPage.TabIndex = 1;
            this.source_cutting_tabPage.Text = "Вырезание источника";
            this.source_cutting_tabPage.UseVisualStyleBackColor = true;
            // 
            // source_cutting_mode_selector_groupBox
            // 
            this.source_cutting_mode_selector_groupBox.Controls.Add(this.cutting_from_alpha_and_delta_radioButton);
            this.source_cutting_mode_selector_groupBox.Controls.Add(this.source_list_format_help_button);
            this.source_cutting_mode_selector_groupBox.Controls.Add(this.source_name_checkBox);
            this.source_cutting_mode_selector_groupBox.Controls.Add(this.cutting_from_culmination_point_and_beam_number_radioButton);
            this.source_cutting_mode_selector_groupBox.Controls.Add(this.cutting_from_ready_array_radioButton);
            this.source_cutting_mode_selector_groupBox.Controls.Add(this.cutting_from_ready_array_help_button);
            this.source_cutting_mode_selector_groupBox.Location = new System.Drawing.Point(10, 10);
            this.source_cutting_mode_selector_groupBox.Name = "source_cutting_mode_selector_groupBox";
            this.source_cutting_mode_selector_groupBox.Size = new System.Drawing.Size(460, 155);
            this.source_cutting_mode_selector_groupBox.TabIndex = 0;
            this.source_cutting_mode_selector_groupBox.Text = "Способ вырезания источника";
            // 
            // cutting_from_alpha_and_delta_radioButton
            // 
            this.cutting_from_alpha_and_delta_radioButton.AutoSize = true;
            this.cutting_from_alpha_and_delta_radioButton.Location = new System.Drawing.Point(15, 25);
            this.cutting_from_alpha_and_delta_radioButton.Name = "cutting_from_alpha_and_delta_radioButton";
            this.cutting_from_alpha_and_delta_radioButton.Size = new System.Drawing.Size(255, 17);
            this.cutting_from_alpha_and_delta_radioButton.TabIndex = 0;
            this.cutting_from_alpha_and_delta_radioButton.TabStop = true;
            this.cutting_from_alpha_and_delta_radioButton.Text = "По альфе и дельте из файла sources.txt";
            this.cutting_from_alpha_and_delta_radioButton.UseVisualStyleBackColor = true;
            // 
            // source_list_format_help_button
            // 
            this.source_list_format_help_button.Location = new System.Drawing.Point(35, 48);
            this.source_list_format_help_button.Name = "source_list_format_help_button";
            this.source_list_format_help_button.Size = new System.Drawing.Size(250, 23);
            this.source_list_format_help_button.TabIndex = 1;
            this.source_list_format_help_button.Text = "Как оформить список источников";
            this.source_list_format_help_button.UseVisualStyleBackColor = true;
            this.source_list_format_help_button.Click += new System.EventHandler(this.source_list_format_help_button_Click);
            // 
            // source_name_checkBox
            // 
            this.source_name_checkBox.AutoSize = true;
            this.source_name_checkBox.Location = new System.Drawing.Point(35, 77);
            this.source_name_checkBox.Name = "source_name_checkBox";
            this.source_name_checkBox.Size = new System.Drawing.Size(237, 17);
            this.source_name_checkBox.TabIndex = 2;
            this.source_name_checkBox.Text = "Список источников содержит названия";
            this.source_name_checkBox.UseVisualStyleBackColor = true;
            // 
            // cutting_from_culmination_point_and_beam_number_radioButton
            // 
            this.cutting_from_culmination_point_and_beam_number_radioButton.AutoSize = true;
            this.cutting_from_culmination_point_and_beam_number_radioButton.Location = new System.Drawing.Point(15, 102);
            this.cutting_from_culmination_point_and_beam_number_radioButton.Name = "cutting_from_culmination_point_and_beam_number_radioButton";
            this.cutting_from_culmination_point_and_beam_number_radioButton.Size = new System.Drawing.Size(230, 17);
            this.cutting_from_culmination_point_and_beam_number_radioButton.TabIndex = 3;
            this.cutting_from_culmination_point_and_beam_number_radioButton.TabStop = true;
            this.cutting_from_culmination_point_and_beam_number_radioButton.Text = "По точке кульминации и номеру луча";
            this.cutting_from_culmination_point_and_beam_number_radioButton.UseVisualStyleBackColor = true;
            // 
            // cutting_from_ready_array_radioButton
            // 
            this.cutting_from_ready_array_radioButton.AutoSize = true;
            this.cutting_from_ready_array_radioButton.Location = new System.Drawing.Point(15, 127);
            this.cutting_from_ready_array_radioButton.Name = "cutting_from_ready_array_radioButton";
            this.cutting_from_ready_array_radioButton.Size = new System.Drawing.Size(137, 17);
            this.cutting_from_ready_array_radioButton.TabIndex = 4;
            this.cutting_from_ready_array_radioButton.TabStop = true;
            this.cutting_from_ready_array_radioButton.Text = "Из готового массива";
            this.cutting_from_ready_array_radioButton.UseVisualStyleBackColor = true;
            // 
            // cutting_from_ready_array_help_button
            // 
            this.cutting_from_ready_array_help_button.Location = new System.Drawing.Point(200, 123);
            this.cutting_from_ready_array_help_button.Name = "cutting_from_ready_array_help_button";
            this.cutting_from_ready_array_help_button.Size = new System.Drawing.Size(25, 23);
            this.cutting_from_ready_array_help_button.TabIndex = 5;
            this.cutting_from_ready_array_help_button.Text = "?";
            this.cutting_from_ready_array_help_button.UseVisualStyleBackColor = true;
            // 
            // coordinate_description_label
            // 
            this.coordinate_description_label.AutoSize = true;
            this.coordinate_description_label.Location = new System.Drawing.Point(15, 180);
            this.coordinate_description_label.Name = "coordinate_description_label";
            this.coordinate_description_label.Size = new System.Drawing.Size(138, 13);
            this.coordinate_description_label.TabIndex = 1;
            this.coordinate_description_label.Text = "координаты вводятся на";
            // 
            // coordinate_year_textBox
            // 
            this.coordinate_year_textBox.Location = new System.Drawing.Point(185, 177);
            this.coordinate_year_textBox.Name = "coordinate_year_textBox";
            this.coordinate_year_textBox.Size = new System.Drawing.Size(50, 20);
            this.coordinate_year_textBox.TabIndex = 2;
            this.coordinate_year_textBox.Text = "1950";
            // 
            // year_description_label
            // 
            this.year_description_label.AutoSize = true;
            this.year_description_label.Location = new System.Drawing.Point(240, 180);
            this.year_description_label.Name = "year_description_label";
            this.year_description_label.Size = new System.Drawing.Size(20, 13);
            this.year_description_label.TabIndex = 3;
            this.year_description_label.Text = "год";
            // 
            // Day_selector_groupBox
            // 
            this.Day_selector_groupBox.Controls.Add(this.label2);
            this.Day_selector_groupBox.Controls.Add(this.begin_day_textBox);
            this.Day_selector_groupBox.Controls.Add(this.begin_month_textBox);
            this.Day_selector_groupBox.Controls.Add(this.begin_year_textBox);
            this.Day_selector_groupBox.Controls.Add(this.label4);
            this.Day_selector_groupBox.Controls.Add(this.end_day_textBox);
            this.Day_selector_groupBox.Controls.Add(this.end_month_textBox);
            this.Day_selector_groupBox.Controls.Add(this.end_year_textBox);
            this.Day_selector_groupBox.Controls.Add(this.button3);
            this.Day_selector_groupBox.Location = new System.Drawing.Point(10, 210);
            this.Day_selector_groupBox.Name = "Day_selector_groupBox";
            this.Day_selector_groupBox.Size = new System.Drawing.Size(460, 60);
            this.Day_selector_groupBox.TabIndex = 4;
            this.Day_selector_groupBox.Text = "Даты наблюдений (дд мм гггг)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "с";
            // 
            // begin_day_textBox
            // 
            this.begin_day_textBox.Location = new System.Drawing.Point(35, 24);
            this.begin_day_textBox.Name = "begin_day_textBox";
            this.begin_day_textBox.Size = new System.Drawing.Size(30, 20);
            this.begin_day_textBox.TabIndex = 1;
            // 
            // begin_month_textBox
            // 
            this.begin_month_textBox.Location = new System.Drawing.Point(70, 24);
            this.begin_month_textBox.Name = "begin_month_textBox";
            this.begin_month_textBox.Size = new System.Drawing.Size(30, 20);
            this.begin_month_textBox.TabIndex = 2;
            // 
            // begin_year_textBox
            // 
            this.begin_year_textBox.Location = new System.Drawing.Point(105, 24);
            this.begin_year_textBox.Name = "begin_year_textBox";
            this.begin_year_textBox.Size = new System.Drawing.Size(45, 20);
            this.begin_year_textBox.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(170, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "по";
            // 
            // end_day_textBox
            // 
            this.end_day_textBox.Location = new System.Drawing.Point(195, 24);
            this.end_day_textBox.Name = "end_day_textBox";
            this.end_day_textBox.Size = new System.Drawing.Size(30, 20);
            this.end_day_textBox.TabIndex = 5;
            // 
            // end_month_textBox
            // 
            this.end_month_textBox.Location = new System.Drawing.Point(230, 24);
            this.end_month_textBox.Name = "end_month_textBox";
            this.end_month_textBox.Size = new System.Drawing.Size(30, 20);
            this.end_month_textBox.TabIndex = 6;
            // 
            // end_year_textBox
            // 
            this.end_year_textBox.Location = new System.Drawing.Point(265, 24);
            this.end_year_textBox.Name = "end_year_textBox";
            this.end_year_textBox.Size = new System.Drawing.Size(45, 20);
            this.end_year_textBox.TabIndex = 7;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(325, 22);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(25, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "?";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // Data_selector_groupBox
            // 
            this.Data_selector_groupBox.Controls.Add(this.File_selector_by_date_from_form_radioButton);
            this.Data_selector_groupBox.Controls.Add(this.Dates_from_file_radioButton);
            this.Data_selector_groupBox.Controls.Add(this.Search_of_source_in_all_files_radioButton);
            this.Data_selector_groupBox.Location = new System.Drawing.Point(490, 10);
            this.Data_selector_groupBox.Name = "Data_selector_groupBox";
            this.Data_selector_groupBox.Size = new System.Drawing.Size(465, 100);
            this.Data_selector_groupBox.TabIndex = 5;
            this.Data_selector_groupBox.Text = "Выбор дат";
            // 
            // File_selector_by_date_from_form_radioButton
            // 
            this.File_selector_by_date_from_form_radioButton.AutoSize = true;
            this.File_selector_by_date_from_form_radioButton.Location = new System.Drawing.Point(15, 25);
            this.File_selector_by_date_from_form_radioButton.Name = "File_selector_by_date_from_form_radioButton";
            this.File_selector_by_date_from_form_radioButton.Size = new System.Drawing.Size(237, 17);
            this.File_selector_by_date_from_form_radioButton.TabIndex = 0;
            this.File_selector_by_date_from_form_radioButton.TabStop = true;
            this.File_selector_by_date_from_form_radioButton.Text = "По датам, введённым на этой вкладке";
            this.File_selector_by_date_from_form_radioButton.UseVisualStyleBackColor = true;
            // 
            // Dates_from_file_radioButton
            // 
            this.Dates_from_file_radioButton.AutoSize = true;
            this.Dates_from_file_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Dates_from_file_radioButton.Name = "Dates_from_file_radioButton";
            this.Dates_from_file_radioButton.Size = new System.Drawing.Size(187, 17);
            this.Dates_from_file_radioButton.TabIndex = 1;
            this.Dates_from_file_radioButton.TabStop = true;
            this.Dates_from_file_radioButton.Text = "По датам из файла dates.txt";
            this.Dates_from_file_radioButton.UseVisualStyleBackColor = true;
            // 
            // Search_of_source_in_all_files_radioButton
            // 
            this.Search_of_source_in_all_files_radioButton.AutoSize = true;
            this.Search_of_source_in_all_files_radioButton.Location = new System.Drawing.Point(15, 71);
            this.Search_of_source_in_all_files_radioButton.Name = "Search_of_source_in_all_files_radioButton";
            this.Search_of_source_in_all_files_radioButton.Size = new System.Drawing.Size(268, 17);
            this.Search_of_source_in_all_files_radioButton.TabIndex = 2;
            this.Search_of_source_in_all_files_radioButton.TabStop = true;
            this.Search_of_source_in_all_files_radioButton.Text = "Искать источник во всех выбранных файлах";
            this.Search_of_source_in_all_files_radioButton.UseVisualStyleBackColor = true;
            // 
            // File_selector_groupBox
            // 
            this.File_selector_groupBox.Controls.Add(this.Standart_way_radioButton);
            this.File_selector_groupBox.Controls.Add(this.Manual_file_selector_radioButton);
            this.File_selector_groupBox.Controls.Add(this.File_selector_button);
            this.File_selector_groupBox.Location = new System.Drawing.Point(490, 120);
            this.File_selector_groupBox.Name = "File_selector_groupBox";
            this.File_selector_groupBox.Size = new System.Drawing.Size(465, 105);
            this.File_selector_groupBox.TabIndex = 6;
            this.File_selector_groupBox.Text = "Файлы наблюдений";
            // 
            // Standart_way_radioButton
            // 
            this.Standart_way_radioButton.AutoSize = true;
            this.Standart_way_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Standart_way_radioButton.Name = "Standart_way_radioButton";
            this.Standart_way_radioButton.Size = new System.Drawing.Size(305, 17);
            this.Standart_way_radioButton.TabIndex = 0;
            this.Standart_way_radioButton.TabStop = true;
            this.Standart_way_radioButton.Text = "По шаблону пути standart_way из файла settings";
            this.Standart_way_radioButton.UseVisualStyleBackColor = true;
            // 
            // Manual_file_selector_radioButton
            // 
            this.Manual_file_selector_radioButton.AutoSize = true;
            this.Manual_file_selector_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Manual_file_selector_radioButton.Name = "Manual_file_selector_radioButton";
            this.Manual_file_selector_radioButton.Size = new System.Drawing.Size(113, 17);
            this.Manual_file_selector_radioButton.TabIndex = 1;
            this.Manual_file_selector_radioButton.TabStop = true;
            this.Manual_file_selector_radioButton.Text = "Выбрать вручную";
            this.Manual_file_selector_radioButton.UseVisualStyleBackColor = true;
            // 
            // File_selector_button
            // 
            this.File_selector_button.Location = new System.Drawing.Point(35, 71);
            this.File_selector_button.Name = "File_selector_button";
            this.File_selector_button.Size = new System.Drawing.Size(180, 23);
            this.File_selector_button.TabIndex = 2;
            this.File_selector_button.Text = "Выбрать файлы";
            this.File_selector_button.UseVisualStyleBackColor = true;
            this.File_selector_button.Click += new System.EventHandler(this.File_selector_button_Click);
            // 
            // Add_beam_groupBox
            // 
            this.Add_beam_groupBox.Controls.Add(this.Always_add_beam_cutting_radioButton);
            this.Add_beam_groupBox.Controls.Add(this.Never_add_beam_cutting_radioButton);
            this.Add_beam_groupBox.Controls.Add(this.By_distance_add_beam_cutting_radioButton);
            this.Add_beam_groupBox.Controls.Add(this.Add_beam_distance_textBox);
            this.Add_beam_groupBox.Controls.Add(this.label19);
            this.Add_beam_groupBox.Location = new System.Drawing.Point(490, 235);
            this.Add_beam_groupBox.Name = "Add_beam_groupBox";
            this.Add_beam_groupBox.Size = new System.Drawing.Size(465, 100);
            this.Add_beam_groupBox.TabIndex = 7;
            this.Add_beam_groupBox.Text = "Вырезание на дополнительном луче";
            // 
            // Always_add_beam_cutting_radioButton
            // 
            this.Always_add_beam_cutting_radioButton.AutoSize = true;
            this.Always_add_beam_cutting_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Always_add_beam_cutting_radioButton.Name = "Always_add_beam_cutting_radioButton";
            this.Always_add_beam_cutting_radioButton.Size = new System.Drawing.Size(57, 17);
            this.Always_add_beam_cutting_radioButton.TabIndex = 0;
            this.Always_add_beam_cutting_radioButton.TabStop = true;
            this.Always_add_beam_cutting_radioButton.Text = "Всегда";
            this.Always_add_beam_cutting_radioButton.UseVisualStyleBackColor = true;
            // 
            // Never_add_beam_cutting_radioButton
            // 
            this.Never_add_beam_cutting_radioButton.AutoSize = true;
            this.Never_add_beam_cutting_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Never_add_beam_cutting_radioButton.Name = "Never_add_beam_cutting_radioButton";
            this.Never_add_beam_cutting_radioButton.Size = new System.Drawing.Size(63, 17);
            this.Never_add_beam_cutting_radioButton.TabIndex = 1;
            this.Never_add_beam_cutting_radioButton.TabStop = true;
            this.Never_add_beam_cutting_radioButton.Text = "Никогда";
            this.Never_add_beam_cutting_radioButton.UseVisualStyleBackColor = true;
            // 
            // By_distance_add_beam_cutting_radioButton
            // 
            this.By_distance_add_beam_cutting_radioButton.AutoSize = true;
            this.By_distance_add_beam_cutting_radioButton.Location = new System.Drawing.Point(15, 71);
            this.By_distance_add_beam_cutting_radioButton.Name = "By_distance_add_beam_cutting_radioButton";
            this.By_distance_add_beam_cutting_radioButton.Size = new System.Drawing.Size(224, 17);
            this.By_distance_add_beam_cutting_radioButton.TabIndex = 2;
            this.By_distance_add_beam_cutting_radioButton.TabStop = true;
            this.By_distance_add_beam_cutting_radioButton.Text = "Если расстояние до него не больше";
            this.By_distance_add_beam_cutting_radioButton.UseVisualStyleBackColor = true;
            // 
            // Add_beam_distance_textBox
            // 
            this.Add_beam_distance_textBox.Location = new System.Drawing.Point(270, 70);
            this.Add_beam_distance_textBox.Name = "Add_beam_distance_textBox";
            this.Add_beam_distance_textBox.Size = new System.Drawing.Size(50, 20);
            this.Add_beam_distance_textBox.TabIndex = 3;
            this.Add_beam_distance_textBox.Text = "10";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(325, 73);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(20, 13);
            this.label19.TabIndex = 4;
            this.label19.Text = "мин";
            // 
            // source_processing_tabPage
            // 
            this.source_processing_tabPage.Controls.Add(this.Flux_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Flux_help_button);
            this.source_processing_tabPage.Controls.Add(this.Classic_scint_index_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Classic_scint_index_help_button);
            this.source_processing_tabPage.Controls.Add(this.Scint_index_from_partial_fragment_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Scint_index_from_partial_fragment_help_button);
            this.source_processing_tabPage.Controls.Add(this.Scint_index_from_power_spectrum_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Scint_index_from_power_spectrum_help_button);
            this.source_processing_tabPage.Controls.Add(this.Assimetry_coefficient_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Asymmetry_coefficient_help_button);
            this.source_processing_tabPage.Controls.Add(this.Size_and_turbulence_index_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Size_and_turbulence_help_button);
            this.source_processing_tabPage.Controls.Add(this.Elongation_checkBox);
            this.source_processing_tabPage.Controls.Add(this.median_filter_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Median_filter_help_button);
            this.source_processing_tabPage.Controls.Add(this.Writing_of_source_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Spectr_to_file_checkBox);
            this.source_processing_tabPage.Controls.Add(this.button13);
            this.source_processing_tabPage.Controls.Add(this.Theoretical_spectrum_to_file_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Picture_of_source_checkBox);
            this.source_processing_tabPage.Controls.Add(this.Band_number_label);
            this.source_processing_tabPage.Controls.Add(this.Band_number_listBox);
            this.source_processing_tabPage.Controls.Add(this.Svertka_regime_label);
            this.source_processing_tabPage.Controls.Add(this.Svertka_regime_listBox);
            this.source_processing_tabPage.Controls.Add(this.Size_and_turbulence_index_groupBox);
            this.source_processing_tabPage.Controls.Add(this.Additional_groupBox);
            this.source_processing_tabPage.Controls.Add(this.Count_groupBox);
            this.source_processing_tabPage.Controls.Add(this.Spectrum_groupBox);
            this.source_processing_tabPage.Location = new System.Drawing.Point(4, 22);
            this.source_processing_tabPage.Name = "source_processing_tabPage";
            this.source_processing_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.source_processing_tabPage.Size = new System.Drawing.Size(968, 614);
            this.source_processing_tabPage.TabIndex = 2;
            this.source_processing_tabPage.Text = "Обработка источника";
            this.source_processing_tabPage.UseVisualStyleBackColor = true;
            // 
            // Flux_checkBox
            // 
            this.Flux_checkBox.AutoSize = true;
            this.Flux_checkBox.Location = new System.Drawing.Point(15, 15);
            this.Flux_checkBox.Name = "Flux_checkBox";
            this.Flux_checkBox.Size = new System.Drawing.Size(51, 17);
            this.Flux_checkBox.TabIndex = 0;
            this.Flux_checkBox.Text = "Поток";
            this.Flux_checkBox.UseVisualStyleBackColor = true;
            // 
            // Flux_help_button
            // 
            this.Flux_help_button.Location = new System.Drawing.Point(320, 11);
            this.Flux_help_button.Name = "Flux_help_button";
            this.Flux_help_button.Size = new System.Drawing.Size(25, 23);
            this.Flux_help_button.TabIndex = 1;
            this.Flux_help_button.Text = "?";
            this.Flux_help_button.UseVisualStyleBackColor = true;
            // 
            // Classic_scint_index_checkBox
            // 
            this.Classic_scint_index_checkBox.AutoSize = true;
            this.Classic_scint_index_checkBox.Location = new System.Drawing.Point(15, 41);
            this.Classic_scint_index_checkBox.Name = "Classic_scint_index_checkBox";
            this.Classic_scint_index_checkBox.Size = new System.Drawing.Size(193, 17);
            this.Classic_scint_index_checkBox.TabIndex = 2;
            this.Classic_scint_index_checkBox.Text = "Классический индекс мерцаний";
            this.Classic_scint_index_checkBox.UseVisualStyleBackColor = true;
            // 
            // Classic_scint_index_help_button
            // 
            this.Classic_scint_index_help_button.Location = new System.Drawing.Point(320, 37);
            this.Classic_scint_index_help_button.Name = "Classic_scint_index_help_button";
            this.Classic_scint_index_help_button.Size = new System.Drawing.Size(25, 23);
            this.Classic_scint_index_help_button.TabIndex = 3;
            this.Classic_scint_index_help_button.Text = "?";
            this.Classic_scint_index_help_button.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_partial_fragment_checkBox
            // 
            this.Scint_index_from_partial_fragment_checkBox.AutoSize = true;
            this.Scint_index_from_partial_fragment_checkBox.Location = new System.Drawing.Point(15, 67);
            this.Scint_index_from_partial_fragment_checkBox.Name = "Scint_index_from_partial_fragment_checkBox";
            this.Scint_index_from_partial_fragment_checkBox.Size = new System.Drawing.Size(199, 17);
            this.Scint_index_from_partial_fragment_checkBox.TabIndex = 4;
            this.Scint_index_from_partial_fragment_checkBox.Text = "Индекс мерцаний по фрагментам";
            this.Scint_index_from_partial_fragment_checkBox.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_partial_fragment_help_button
            // 
            this.Scint_index_from_partial_fragment_help_button.Location = new System.Drawing.Point(320, 63);
            this.Scint_index_from_partial_fragment_help_button.Name = "Scint_index_from_partial_fragment_help_button";
            this.Scint_index_from_partial_fragment_help_button.Size = new System.Drawing.Size(25, 23);
            this.Scint_index_from_partial_fragment_help_button.TabIndex = 5;
            this.Scint_index_from_partial_fragment_help_button.Text = "?";
            this.Scint_index_from_partial_fragment_help_button.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_power_spectrum_checkBox
            // 
            this.Scint_index_from_power_spectrum_checkBox.AutoSize = true;
            this.Scint_index_from_power_spectrum_checkBox.Location = new System.Drawing.Point(15, 93);
            this.Scint_index_from_power_spectrum_checkBox.Name = "Scint_index_from_power_spectrum_checkBox";
            this.Scint_index_from_power_spectrum_checkBox.Size = new System.Drawing.Size(237, 17);
            this.Scint_index_from_power_spectrum_checkBox.TabIndex = 6;
            this.Scint_index_from_power_spectrum_checkBox.Text = "Индекс мерцаний по спектру мощности";
            this.Scint_index_from_power_spectrum_checkBox.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_power_spectrum_help_button
            // 
            this.Scint_index_from_power_spectrum_help_button.Location = new System.Drawing.Point(320, 89);
            this.Scint_index_from_power_spectrum_help_button.Name = "Scint_index_from_power_spectrum_help_button";
            this.Scint_index_from_power_spectrum_help_button.Size = new System.Drawing.Size(25, 23);
            this.Scint_index_from_power_spectrum_help_button.TabIndex = 7;
            this.Scint_index_from_power_spectrum_help_button.Text = "?";
            this.Scint_index_from_power_spectrum_help_button.UseVisualStyleBackColor = true;
            // 
            // Assimetry_coefficient_checkBox
            // 
            this.Assimetry_coefficient_checkBox.AutoSize = true;
            this.Assimetry_coefficient_checkBox.Location = new System.Drawing.Point(15, 119);
            this.Assimetry_coefficient_checkBox.Name = "Assimetry_coefficient_checkBox";
            this.Assimetry_coefficient_checkBox.Size = new System.Drawing.Size(156, 17);
            this.Assimetry_coefficient_checkBox.TabIndex = 8;
            this.Assimetry_coefficient_checkBox.Text = "Коэффициент асимметрии";
            this.Assimetry_coefficient_checkBox.UseVisualStyleBackColor = true;
            // 
            // Asymmetry_coefficient_help_button
            // 
            this.Asymmetry_coefficient_help_button.Location = new System.Drawing.Point(320, 115);
            this.Asymmetry_coefficient_help_button.Name = "Asymmetry_coefficient_help_button";
            this.Asymmetry_coefficient_help_button.Size = new System.Drawing.Size(25, 23);
            this.Asymmetry_coefficient_help_button.TabIndex = 9;
            this.Asymmetry_coefficient_help_button.Text = "?";
            this.Asymmetry_coefficient_help_button.UseVisualStyleBackColor = true;
            // 
            // Size_and_turbulence_index_checkBox
            // 
            this.Size_and_turbulence_index_checkBox.AutoSize = true;
            this.Size_and_turbulence_index_checkBox.Location = new System.Drawing.Point(15, 145);
            this.Size_and_turbulence_index_checkBox.Name = "Size_and_turbulence_index_checkBox";
            this.Size_and_turbulence_index_checkBox.Size = new System.Drawing.Size(268, 17);
            this.Size_and_turbulence_index_checkBox.TabIndex = 10;
            this.Size_and_turbulence_index_checkBox.Text = "Угловой размер или индекс турбулентности";
            this.Size_and_turbulence_index_checkBox.UseVisualStyleBackColor = true;
            // 
            // Size_and_turbulence_help_button
            // 
            this.Size_and_turbulence_help_button.Location = new System.Drawing.Point(320, 141);
            this.Size_and_turbulence_help_button.Name = "Size_and_turbulence_help_button";
            this.Size_and_turbulence_help_button.Size = new System.Drawing.Size(25, 23);
            this.Size_and_turbulence_help_button.TabIndex = 11;
            this.Size_and_turbulence_help_button.Text = "?";
            this.Size_and_turbulence_help_button.UseVisualStyleBackColor = true;
            // 
            // Elongation_checkBox
            // 
            this.Elongation_checkBox.AutoSize = true;
            this.Elongation_checkBox.Location = new System.Drawing.Point(15, 171);
            this.Elongation_checkBox.Name = "Elongation_checkBox";
            this.Elongation_checkBox.Size = new System.Drawing.Size(75, 17);
            this.Elongation_checkBox.TabIndex = 12;
            this.Elongation_checkBox.Text = "Элонгация";
            this.Elongation_checkBox.UseVisualStyleBackColor = true;
            // 
            // median_filter_checkBox
            // 
            this.median_filter_checkBox.AutoSize = true;
            this.median_filter_checkBox.Location = new System.Drawing.Point(15, 197);
            this.median_filter_checkBox.Name = "median_filter_checkBox";
            this.median_filter_checkBox.Size = new System.Drawing.Size(119, 17);
            this.median_filter_checkBox.TabIndex = 13;
            this.median_filter_checkBox.Text = "Медианный фильтр";
            this.median_filter_checkBox.UseVisualStyleBackColor = true;
            // 
            // Median_filter_help_button
            // 
            this.Median_filter_help_button.Location = new System.Drawing.Point(320, 193);
            this.Median_filter_help_button.Name = "Median_filter_help_button";
            this.Median_filter_help_button.Size = new System.Drawing.Size(25, 23);
            this.Median_filter_help_button.TabIndex = 14;
            this.Median_filter_help_button.Text = "?";
            this.Median_filter_help_button.UseVisualStyleBackColor = true;
            // 
            // Writing_of_source_checkBox
            // 
            this.Writing_of_source_checkBox.AutoSize = true;
            this.Writing_of_source_checkBox.Location = new System.Drawing.Point(15, 223);
            this.Writing_of_source_checkBox.Name = "Writing_of_source_checkBox";
            this.Writing_of_source_checkBox.Size = new System.Drawing.Size(168, 17);
            this.Writing_of_source_checkBox.TabIndex = 15;
            this.Writing_of_source_checkBox.Text = "Записать источник в файл";
            this.Writing_of_source_checkBox.UseVisualStyleBackColor = true;
            // 
            // Spectr_to_file_checkBox
            // 
            this.Spectr_to_file_checkBox.AutoSize = true;
            this.Spectr_to_file_checkBox.Location = new System.Drawing.Point(15, 249);
            this.Spectr_to_file_checkBox.Name = "Spectr_to_file_checkBox";
            this.Spectr_to_file_checkBox.Size = new System.Drawing.Size(156, 17);
            this.Spectr_to_file_checkBox.TabIndex = 16;
            this.Spectr_to_file_checkBox.Text = "Записать спектр в файл";
            this.Spectr_to_file_checkBox.UseVisualStyleBackColor = true;
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(320, 245);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(25, 23);
            this.button13.TabIndex = 17;
            this.button13.Text = "?";
            this.button13.UseVisualStyleBackColor = true;
            // 
            // Theoretical_spectrum_to_file_checkBox
            // 
            this.Theoretical_spectrum_to_file_checkBox.AutoSize = true;
            this.Theoretical_spectrum_to_file_checkBox.Location = new System.Drawing.Point(15, 275);
            this.Theoretical_spectrum_to_file_checkBox.Name = "Theoretical_spectrum_to_file_checkBox";
            this.Theoretical_spectrum_to_file_checkBox.Size = new System.Drawing.Size(243, 17);
            this.Theoretical_spectrum_to_file_checkBox.TabIndex = 18;
            this.Theoretical_spectrum_to_file_checkBox.Text = "Записать теоретический спектр в файл";
            this.Theoretical_spectrum_to_file_checkBox.UseVisualStyleBackColor = true;
            // 
            // Picture_of_source_checkBox
            // 
            this.Picture_of_source_checkBox.AutoSize = true;
            this.Picture_of_source_checkBox.Location = new System.Drawing.Point(15, 301);
            this.Picture_of_source_checkBox.Name = "Picture_of_source_checkBox";
            this.Picture_of_source_checkBox.Size = new System.Drawing.Size(137, 17);
            this.Picture_of_source_checkBox.TabIndex = 19;
            this.Picture_of_source_checkBox.Text = "Нарисовать источник";
            this.Picture_of_source_checkBox.UseVisualStyleBackColor = true;
            // 
            // Band_number_label
            // 
            this.Band_number_label.AutoSize = true;
            this.Band_number_label.Location = new System.Drawing.Point(15, 335);
            this.Band_number_label.Name = "Band_number_label";
            this.Band_number_label.Size = new System.Drawing.Size(45, 13);
            this.Band_number_label.TabIndex = 20;
            this.Band_number_label.Text = "Полоса:";
            // 
            // Band_number_listBox
            // 
            this.Band_number_listBox.FormattingEnabled = true;
            this.Band_number_listBox.Items.AddRange(new object[] {
            "все полосы",
            "полосы из файла",
            "полоса 1",
            "полоса 2",
            "полоса 3",
            "полоса 4",
            "полоса 5",
            "полоса 6",
            "полоса 7",
            "полоса 8",
            "полоса 9",
            "полоса 10",
            "полоса 11",
            "полоса 12",
            "полоса 13",
            "полоса 14",
            "полоса 15",
            "полоса 16",
            "полоса 17",
            "полоса 18",
            "полоса 19",
            "полоса 20",
            "полоса 21",
            "полоса 22",
            "полоса 23",
            "полоса 24",
            "полоса 25",
            "полоса 26",
            "полоса 27",
            "полоса 28",
            "полоса 29",
            "полоса 30",
            "полоса 31",
            "полоса 32"});
            this.Band_number_listBox.Location = new System.Drawing.Point(15, 353);
            this.Band_number_listBox.Name = "Band_number_listBox";
            this.Band_number_listBox.Size = new System.Drawing.Size(150, 160);
            this.Band_number_listBox.TabIndex = 21;
            // 
            // Svertka_regime_label
            // 
            this.Svertka_regime_label.AutoSize = true;
            this.Svertka_regime_label.Location = new System.Drawing.Point(185, 335);
            this.Svertka_regime_label.Name = "Svertka_regime_label";
            this.Svertka_regime_label.Size = new System.Drawing.Size(51, 13);
            this.Svertka_regime_label.TabIndex = 22;
            this.Svertka_regime_label.Text = "Свёртка:";
            // 
            // Svertka_regime_listBox
            // 
            this.Svertka_regime_listBox.FormattingEnabled = true;
            this.Svertka_regime_listBox.Items.AddRange(new object[] {
            "мерцания",
            "исходный сигнал",
            "нет"});
            this.Svertka_regime_listBox.Location = new System.Drawing.Point(185, 353);
            this.Svertka_regime_listBox.Name = "Svertka_regime_listBox";
            this.Svertka_regime_listBox.Size = new System.Drawing.Size(150, 56);
            this.Svertka_regime_listBox.TabIndex = 23;
            // 
            // Size_and_turbulence_index_groupBox
            // 
            this.Size_and_turbulence_index_groupBox.Controls.Add(this.Angle_size_radioButton);
            this.Size_and_turbulence_index_groupBox.Controls.Add(this.Turbulence_index_radioButton);
            this.Size_and_turbulence_index_groupBox.Controls.Add(this.Angle_size_and_turbulence_help_button);
            this.Size_and_turbulence_index_groupBox.Controls.Add(this.Theoretical_spectra_button);
            this.Size_and_turbulence_index_groupBox.Controls.Add(this.Angle_size_or_turbulence_label);
            this.Size_and_turbulence_index_groupBox.Controls.Add(this.Angle_size_or_turbulence_parameter_listBox);
            this.Size_and_turbulence_index_groupBox.Location = new System.Drawing.Point(370, 10);
            this.Size_and_turbulence_index_groupBox.Name = "Size_and_turbulence_index_groupBox";
            this.Size_and_turbulence_index_groupBox.Size = new System.Drawing.Size(585, 150);
            this.Size_and_turbulence_index_groupBox.TabIndex = 24;
            this.Size_and_turbulence_index_groupBox.Text = "Угловой размер и индекс турбулентности";
            // 
            // Angle_size_radioButton
            // 
            this.Angle_size_radioButton.AutoSize = true;
            this.Angle_size_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Angle_size_radioButton.Name = "Angle_size_radioButton";
            this.Angle_size_radioButton.Size = new System.Drawing.Size(106, 17);
            this.Angle_size_radioButton.TabIndex = 0;
            this.Angle_size_radioButton.TabStop = true;
            this.Angle_size_radioButton.Text = "Угловой размер";
            this.Angle_size_radioButton.UseVisualStyleBackColor = true;
            this.Angle_size_radioButton.CheckedChanged += new System.EventHandler(this.Angle_size_radioButton_CheckedChanged);
            // 
            // Turbulence_index_radioButton
            // 
            this.Turbulence_index_radioButton.AutoSize = true;
            this.Turbulence_index_radioButton.Location = new System.Drawing.Point(15, 50);
            this.Turbulence_index_radioButton.Name = "Turbulence_index_radioButton";
            this.Turbulence_index_radioButton.Size = new System.Drawing.Size(150, 17);
            this.Turbulence_index_radioButton.TabIndex = 1;
            this.Turbulence_index_radioButton.TabStop = true;
            this.Turbulence_index_radioButton.Text = "Индекс турбулентности";
            this.Turbulence_index_radioButton.UseVisualStyleBackColor = true;
            // 
            // Angle_size_and_turbulence_help_button
            // 
            this.Angle_size_and_turbulence_help_button.Location = new System.Drawing.Point(230, 22);
            this.Angle_size_and_turbulence_help_button.Name = "Angle_size_and_turbulence_help_button";
            this.Angle_size_and_turbulence_help_button.Size = new System.Drawing.Size(25, 23);
            this.Angle_size_and_turbulence_help_button.TabIndex = 2;
            this.Angle_size_and_turbulence_help_button.Text = "?";
            this.Angle_size_and_turbulence_help_button.UseVisualStyleBackColor = true;
            // 
            // Theoretical_spectra_button
            // 
            this.Theoretical_spectra_button.Location = new System.Drawing.Point(15, 80);
            this.Theoretical_spectra_button.Name = "Theoretical_spectra_button";
            this.Theoretical_spectra_button.Size = new System.Drawing.Size(260, 25);
            this.Theoretical_spectra_button.TabIndex = 3;
            this.Theoretical_spectra_button.Text = "Папка с теоретическими спектрами";
            this.Theoretical_spectra_button.UseVisualStyleBackColor = true;
            this.Theoretical_spectra_button.Click += new System.EventHandler(this.Theoretical_spectra_button_Click);
            // 
            // Angle_size_or_turbulence_label
            // 
            this.Angle_size_or_turbulence_label.AutoSize = true;
            this.Angle_size_or_turbulence_label.Location = new System.Drawing.Point(300, 20);
            this.Angle_size_or_turbulence_label.Name = "Angle_size_or_turbulence_label";
            this.Angle_size_or_turbulence_label.Size = new System.Drawing.Size(138, 13);
            this.Angle_size_or_turbulence_label.TabIndex = 4;
            this.Angle_size_or_turbulence_label.Text = "Теоретические спектры:";
            // 
            // Angle_size_or_turbulence_parameter_listBox
            // 
            this.Angle_size_or_turbulence_parameter_listBox.FormattingEnabled = true;
            this.Angle_size_or_turbulence_parameter_listBox.Location = new System.Drawing.Point(300, 38);
            this.Angle_size_or_turbulence_parameter_listBox.Name = "Angle_size_or_turbulence_parameter_listBox";
            this.Angle_size_or_turbulence_parameter_listBox.Size = new System.Drawing.Size(270, 95);
            this.Angle_size_or_turbulence_parameter_listBox.TabIndex = 5;
            // 
            // Additional_groupBox
            // 
            this.Additional_groupBox.Controls.Add(this.Break_frequency_checkBox);
            this.Additional_groupBox.Controls.Add(this.Break_frequency_help_button);
            this.Additional_groupBox.Controls.Add(this.Velocity_by_break_frequency_checkBox);
            this.Additional_groupBox.Controls.Add(this.Velocity_by_break_frequency_help_button);
            this.Additional_groupBox.Controls.Add(this.Velocity_from_theoretical_spectrum_checkBox);
            this.Additional_groupBox.Controls.Add(this.Heliolatitude_of_source_checkBox);
            this.Additional_groupBox.Controls.Add(this.Heliolatitude_of_aim_point_checkBox);
            this.Additional_groupBox.Location = new System.Drawing.Point(370, 170);
            this.Additional_groupBox.Name = "Additional_groupBox";
            this.Additional_groupBox.Size = new System.Drawing.Size(585, 150);
            this.Additional_groupBox.TabIndex = 25;
            this.Additional_groupBox.Text = "Дополнительно";
            // 
            // Break_frequency_checkBox
            // 
            this.Break_frequency_checkBox.AutoSize = true;
            this.Break_frequency_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Break_frequency_checkBox.Name = "Break_frequency_checkBox";
            this.Break_frequency_checkBox.Size = new System.Drawing.Size(156, 17);
            this.Break_frequency_checkBox.TabIndex = 0;
            this.Break_frequency_checkBox.Text = "Частота излома спектра";
            this.Break_frequency_checkBox.UseVisualStyleBackColor = true;
            // 
            // Break_frequency_help_button
            // 
            this.Break_frequency_help_button.Location = new System.Drawing.Point(360, 21);
            this.Break_frequency_help_button.Name = "Break_frequency_help_button";
            this.Break_frequency_help_button.Size = new System.Drawing.Size(25, 23);
            this.Break_frequency_help_button.TabIndex = 1;
            this.Break_frequency_help_button.Text = "?";
            this.Break_frequency_help_button.UseVisualStyleBackColor = true;
            // 
            // Velocity_by_break_frequency_checkBox
            // 
            this.Velocity_by_break_frequency_checkBox.AutoSize = true;
            this.Velocity_by_break_frequency_checkBox.Location = new System.Drawing.Point(15, 50);
            this.Velocity_by_break_frequency_checkBox.Name = "Velocity_by_break_frequency_checkBox";
            this.Velocity_by_break_frequency_checkBox.Size = new System.Drawing.Size(181, 17);
            this.Velocity_by_break_frequency_checkBox.TabIndex = 2;
            this.Velocity_by_break_frequency_checkBox.Text = "Скорость по частоте излома";
            this.Velocity_by_break_frequency_checkBox.UseVisualStyleBackColor = true;
            // 
            // Velocity_by_break_frequency_help_button
            // 
            this.Velocity_by_break_frequency_help_button.Location = new System.Drawing.Point(360, 46);
            this.Velocity_by_break_frequency_help_button.Name = "Velocity_by_break_frequency_help_button";
            this.Velocity_by_break_frequency_help_button.Size = new System.Drawing.Size(25, 23);
            this.Velocity_by_break_frequency_help_button.TabIndex = 3;
            this.Velocity_by_break_frequency_help_button.Text = "?";
            this.Velocity_by_break_frequency_help_button.UseVisualStyleBackColor = true;
            // 
            // Velocity_from_theoretical_spectrum_checkBox
            // 
            this.Velocity_from_theoretical_spectrum_checkBox.AutoSize = true;
            this.Velocity_from_theoretical_spectrum_checkBox.Location = new System.Drawing.Point(15, 75);
            this.Velocity_from_theoretical_spectrum_checkBox.Name = "Velocity_from_theoretical_spectrum_checkBox";
            this.Velocity_from_theoretical_spectrum_checkBox.Size = new System.Drawing.Size(230, 17);
            this.Velocity_from_theoretical_spectrum_checkBox.TabIndex = 4;
            this.Velocity_from_theoretical_spectrum_checkBox.Text = "Скорость по теоретическому спектру";
            this.Velocity_from_theoretical_spectrum_checkBox.UseVisualStyleBackColor = true;
            // 
            // Heliolatitude_of_source_checkBox
            // 
            this.Heliolatitude_of_source_checkBox.AutoSize = true;
            this.Heliolatitude_of_source_checkBox.Location = new System.Drawing.Point(15, 100);
            this.Heliolatitude_of_source_checkBox.Name = "Heliolatitude_of_source_checkBox";
            this.Heliolatitude_of_source_checkBox.Size = new System.Drawing.Size(150, 17);
            this.Heliolatitude_of_source_checkBox.TabIndex = 5;
            this.Heliolatitude_of_source_checkBox.Text = "Гелиоширота источника";
            this.Heliolatitude_of_source_checkBox.UseVisualStyleBackColor = true;
            // 
            // Heliolatitude_of_aim_point_checkBox
            // 
            this.Heliolatitude_of_aim_point_checkBox.AutoSize = true;
            this.Heliolatitude_of_aim_point_checkBox.Location = new System.Drawing.Point(15, 125);
            this.Heliolatitude_of_aim_point_checkBox.Name = "Heliolatitude_of_aim_point_checkBox";
            this.Heliolatitude_of_aim_point_checkBox.Size = new System.Drawing.Size(206, 17);
            this.Heliolatitude_of_aim_point_checkBox.TabIndex = 6;
            this.Heliolatitude_of_aim_point_checkBox.Text = "Гелиоширота точки прицеливания";
            this.Heliolatitude_of_aim_point_checkBox.UseVisualStyleBackColor = true;
            // 
            // Count_groupBox
            // 
            this.Count_groupBox.Controls.Add(this.Sigma_in_left_zero_checkBox);
            this.Count_groupBox.Controls.Add(this.Sigma_in_right_zero_checkBox);
            this.Count_groupBox.Controls.Add(this.Sigma_in_center_checkBox);
            this.Count_groupBox.Controls.Add(this.Sigma_help_button);
            this.Count_groupBox.Location = new System.Drawing.Point(370, 330);
            this.Count_groupBox.Name = "Count_groupBox";
            this.Count_groupBox.Size = new System.Drawing.Size(585, 60);
            this.Count_groupBox.TabIndex = 26;
            this.Count_groupBox.Text = "Сигма шума";
            // 
            // Sigma_in_left_zero_checkBox
            // 
            this.Sigma_in_left_zero_checkBox.AutoSize = true;
            this.Sigma_in_left_zero_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Sigma_in_left_zero_checkBox.Name = "Sigma_in_left_zero_checkBox";
            this.Sigma_in_left_zero_checkBox.Size = new System.Drawing.Size(94, 17);
            this.Sigma_in_left_zero_checkBox.TabIndex = 0;
            this.Sigma_in_left_zero_checkBox.Text = "в левом нуле";
            this.Sigma_in_left_zero_checkBox.UseVisualStyleBackColor = true;
            // 
            // Sigma_in_right_zero_checkBox
            // 
            this.Sigma_in_right_zero_checkBox.AutoSize = true;
            this.Sigma_in_right_zero_checkBox.Location = new System.Drawing.Point(175, 25);
            this.Sigma_in_right_zero_checkBox.Name = "Sigma_in_right_zero_checkBox";
            this.Sigma_in_right_zero_checkBox.Size = new System.Drawing.Size(100, 17);
            this.Sigma_in_right_zero_checkBox.TabIndex = 1;
            this.Sigma_in_right_zero_checkBox.Text = "в правом нуле";
            this.Sigma_in_right_zero_checkBox.UseVisualStyleBackColor = true;
            // 
            // Sigma_in_center_checkBox
            // 
            this.Sigma_in_center_checkBox.AutoSize = true;
            this.Sigma_in_center_checkBox.Location = new System.Drawing.Point(335, 25);
            this.Sigma_in_center_checkBox.Name = "Sigma_in_center_checkBox";
            this.Sigma_in_center_checkBox.Size = new System.Drawing.Size(69, 17);
            this.Sigma_in_center_checkBox.TabIndex = 2;
            this.Sigma_in_center_checkBox.Text = "в центре";
            this.Sigma_in_center_checkBox.UseVisualStyleBackColor = true;
            // 
            // Sigma_help_button
            // 
            this.Sigma_help_button.Location = new System.Drawing.Point(480, 21);
            this.Sigma_help_button.Name = "Sigma_help_button";
            this.Sigma_help_button.Size = new System.Drawing.Size(25, 23);
            this.Sigma_help_button.TabIndex = 3;
            this.Sigma_help_button.Text = "?";
            this.Sigma_help_button.UseVisualStyleBackColor = true;
            // 
            // Spectrum_groupBox
            // 
            this.Spectrum_groupBox.Controls.Add(this.Spectrum_cut_checkBox);
            this.Spectrum_groupBox.Controls.Add(this.Hz_textBox);
            this.Spectrum_groupBox.Controls.Add(this.label14);
            this.Spectrum_groupBox.Controls.Add(this.Spectrum_cat_help_button);
            this.Spectrum_groupBox.Controls.Add(this.Spectrum_point_quantity_label);
            this.Spectrum_groupBox.Controls.Add(this.Spectrum_point_quantity_textBox);
            this.Spectrum_groupBox.Controls.Add(this.Spectrum_point_quantity_help_button);
            this.Spectrum_groupBox.Location = new System.Drawing.Point(370, 400);
            this.Spectrum_groupBox.Name = "Spectrum_groupBox";
            this.Spectrum_groupBox.Size = new System.Drawing.Size(585, 85);
            this.Spectrum_groupBox.TabIndex = 27;
            this.Spectrum_groupBox.Text = "Спектр мощности";
            // 
            // Spectrum_cut_checkBox
            // 
            this.Spectrum_cut_checkBox.AutoSize = true;
            this.Spectrum_cut_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Spectrum_cut_checkBox.Name = "Spectrum_cut_checkBox";
            this.Spectrum_cut_checkBox.Size = new System.Drawing.Size(131, 17);
            this.Spectrum_cut_checkBox.TabIndex = 0;
            this.Spectrum_cut_checkBox.Text = "Обрезать спектр до";
            this.Spectrum_cut_checkBox.UseVisualStyleBackColor = true;
            // 
            // Hz_textBox
            // 
            this.Hz_textBox.Location = new System.Drawing.Point(270, 23);
            this.Hz_textBox.Name = "Hz_textBox";
            this.Hz_textBox.Size = new System.Drawing.Size(50, 20);
            this.Hz_textBox.TabIndex = 1;
            this.Hz_textBox.Text = "5";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(325, 26);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(14, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Гц";
            // 
            // Spectrum_cat_help_button
            // 
            this.Spectrum_cat_help_button.Location = new System.Drawing.Point(360, 21);
            this.Spectrum_cat_help_button.Name = "Spectrum_cat_help_button";
            this.Spectrum_cat_help_button.Size = new System.Drawing.Size(25, 23);
            this.Spectrum_cat_help_button.TabIndex = 3;
            this.Spectrum_cat_help_button.Text = "?";
            this.Spectrum_cat_help_button.UseVisualStyleBackColor = true;
            // 
            // Spectrum_point_quantity_label
            // 
            this.Spectrum_point_quantity_label.AutoSize = true;
            this.Spectrum_point_quantity_label.Location = new System.Drawing.Point(15, 55);
            this.Spectrum_point_quantity_label.Name = "Spectrum_point_quantity_label";
            this.Spectrum_point_quantity_label.Size = new System.Drawing.Size(188, 13);
            this.Spectrum_point_quantity_label.TabIndex = 4;
            this.Spectrum_point_quantity_label.Text = "Число точек в спектре мощности";
            // 
            // Spectrum_point_quantity_textBox
            // 
            this.Spectrum_point_quantity_textBox.Location = new System.Drawing.Point(270, 52);
            this.Spectrum_point_quantity_textBox.Name = "Spectrum_point_quantity_textBox";
            this.Spectrum_point_quantity_textBox.Size = new System.Drawing.Size(50, 20);
            this.Spectrum_point_quantity_textBox.TabIndex = 5;
            this.Spectrum_point_quantity_textBox.Text = "256";
            // 
            // Spectrum_point_quantity_help_button
            // 
            this.Spectrum_point_quantity_help_button.Location = new System.Drawing.Point(360, 50);
            this.Spectrum_point_quantity_help_button.Name = "Spectrum_point_quantity_help_button";
            this.Spectrum_point_quantity_help_button.Size = new System.Drawing.Size(25, 23);
            this.Spectrum_point_quantity_help_button.TabIndex = 6;
            this.Spectrum_point_quantity_help_button.Text = "?";
            this.Spectrum_point_quantity_help_button.UseVisualStyleBackColor = true;
            // 
            // CME_tracing_tabePage
            // 
            this.CME_tracing_tabePage.Controls.Add(this.Paraneter_count_checkBox);
            this.CME_tracing_tabePage.Controls.Add(this.CME_tracing_help_button);
            this.CME_tracing_tabePage.Location = new System.Drawing.Point(4, 22);
            this.CME_tracing_tabePage.Name = "CME_tracing_tabePage";
            this.CME_tracing_tabePage.Padding = new System.Windows.Forms.Padding(3);
            this.CME_tracing_tabePage.Size = new System.Drawing.Size(968, 614);
            this.CME_tracing_tabePage.TabIndex = 3;
            this.CME_tracing_tabePage.Text = "Отслеживание СМЕ";
            this.CME_tracing_tabePage.UseVisualStyleBackColor = true;
            // 
            // Paraneter_count_checkBox
            // 
            this.Paraneter_count_checkBox.AutoSize = true;
            this.Paraneter_count_checkBox.Location = new System.Drawing.Point(15, 15);
            this.Paraneter_count_checkBox.Name = "Paraneter_count_checkBox";
            this.Paraneter_count_checkBox.Size = new System.Drawing.Size(410, 17);
            this.Paraneter_count_checkBox.TabIndex = 0;
            this.Paraneter_count_checkBox.Text = "Вычислить параметры источников из папки sources_for_CME_tracing";
            this.Paraneter_count_checkBox.UseVisualStyleBackColor = true;
            // 
            // CME_tracing_help_button
            // 
            this.CME_tracing_help_button.Location = new System.Drawing.Point(560, 11);
            this.CME_tracing_help_button.Name = "CME_tracing_help_button";
            this.CME_tracing_help_button.Size = new System.Drawing.Size(25, 23);
            this.CME_tracing_help_button.TabIndex = 1;
            this.CME_tracing_help_button.Text = "?";
            this.CME_tracing_help_button.UseVisualStyleBackColor = true;
            // 
            // CME_velocity_tabPage
            // 
            this.CME_velocity_tabPage.Controls.Add(this.Type_parameter_groupBox);
            this.CME_velocity_tabPage.Controls.Add(this.Type_relation_groupBox);
            this.CME_velocity_tabPage.Controls.Add(this.Map_drawing_groupBox);
            this.CME_velocity_tabPage.Controls.Add(this.Color_groupBox);
            this.CME_velocity_tabPage.Controls.Add(this.Elong_limit_checkBox);
            this.CME_velocity_tabPage.Controls.Add(this.Min_elong_textBox);
            this.CME_velocity_tabPage.Controls.Add(this.label15);
            this.CME_velocity_tabPage.Controls.Add(this.Max_elong_textBox);
            this.CME_velocity_tabPage.Controls.Add(this.label17);
            this.CME_velocity_tabPage.Controls.Add(this.Event_checkBox);
            this.CME_velocity_tabPage.Controls.Add(this.label16);
            this.CME_velocity_tabPage.Controls.Add(this.Min_source_quantity_for_event_textBox);
            this.CME_velocity_tabPage.Controls.Add(this.label18);
            this.CME_velocity_tabPage.Location = new System.Drawing.Point(4, 22);
            this.CME_velocity_tabPage.Name = "CME_velocity_tabPage";
            this.CME_velocity_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CME_velocity_tabPage.Size = new System.Drawing.Size(968, 614);
            this.CME_velocity_tabPage.TabIndex = 4;
            this.CME_velocity_tabPage.Text = "Скорость СМЕ";
            this.CME_velocity_tabPage.UseVisualStyleBackColor = true;
            // 
            // Type_parameter_groupBox
            // 
            this.Type_parameter_groupBox.Controls.Add(this.Classic_scint_index_radioButton);
            this.Type_parameter_groupBox.Controls.Add(this.Scint_index_from_fragments_radioButton);
            this.Type_parameter_groupBox.Controls.Add(this.Scint_index_from_spectrum_radioButton);
            this.Type_parameter_groupBox.Controls.Add(this.Jan_radioButton);
            this.Type_parameter_groupBox.Controls.Add(this.Kelvin_radioButton);
            this.Type_parameter_groupBox.Location = new System.Drawing.Point(10, 10);
            this.Type_parameter_groupBox.Name = "Type_parameter_groupBox";
            this.Type_parameter_groupBox.Size = new System.Drawing.Size(330, 150);
            this.Type_parameter_groupBox.TabIndex = 0;
            this.Type_parameter_groupBox.Text = "Параметр";
            // 
            // Classic_scint_index_radioButton
            // 
            this.Classic_scint_index_radioButton.AutoSize = true;
            this.Classic_scint_index_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Classic_scint_index_radioButton.Name = "Classic_scint_index_radioButton";
            this.Classic_scint_index_radioButton.Size = new System.Drawing.Size(193, 17);
            this.Classic_scint_index_radioButton.TabIndex = 0;
            this.Classic_scint_index_radioButton.TabStop = true;
            this.Classic_scint_index_radioButton.Text = "Классический индекс мерцаний";
            this.Classic_scint_index_radioButton.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_fragments_radioButton
            // 
            this.Scint_index_from_fragments_radioButton.AutoSize = true;
            this.Scint_index_from_fragments_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Scint_index_from_fragments_radioButton.Name = "Scint_index_from_fragments_radioButton";
            this.Scint_index_from_fragments_radioButton.Size = new System.Drawing.Size(199, 17);
            this.Scint_index_from_fragments_radioButton.TabIndex = 1;
            this.Scint_index_from_fragments_radioButton.TabStop = true;
            this.Scint_index_from_fragments_radioButton.Text = "Индекс мерцаний по фрагментам";
            this.Scint_index_from_fragments_radioButton.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_spectrum_radioButton
            // 
            this.Scint_index_from_spectrum_radioButton.AutoSize = true;
            this.Scint_index_from_spectrum_radioButton.Location = new System.Drawing.Point(15, 71);
            this.Scint_index_from_spectrum_radioButton.Name = "Scint_index_from_spectrum_radioButton";
            this.Scint_index_from_spectrum_radioButton.Size = new System.Drawing.Size(237, 17);
            this.Scint_index_from_spectrum_radioButton.TabIndex = 2;
            this.Scint_index_from_spectrum_radioButton.TabStop = true;
            this.Scint_index_from_spectrum_radioButton.Text = "Индекс мерцаний по спектру мощности";
            this.Scint_index_from_spectrum_radioButton.UseVisualStyleBackColor = true;
            // 
            // Jan_radioButton
            // 
            this.Jan_radioButton.AutoSize = true;
            this.Jan_radioButton.Location = new System.Drawing.Point(15, 94);
            this.Jan_radioButton.Name = "Jan_radioButton";
            this.Jan_radioButton.Size = new System.Drawing.Size(106, 17);
            this.Jan_radioButton.TabIndex = 3;
            this.Jan_radioButton.TabStop = true;
            this.Jan_radioButton.Text = "Поток в янских";
            this.Jan_radioButton.UseVisualStyleBackColor = true;
            // 
            // Kelvin_radioButton
            // 
            this.Kelvin_radioButton.AutoSize = true;
            this.Kelvin_radioButton.Location = new System.Drawing.Point(15, 117);
            this.Kelvin_radioButton.Name = "Kelvin_radioButton";
            this.Kelvin_radioButton.Size = new System.Drawing.Size(125, 17);
            this.Kelvin_radioButton.TabIndex = 4;
            this.Kelvin_radioButton.TabStop = true;
            this.Kelvin_radioButton.Text = "Поток в кельвинах";
            this.Kelvin_radioButton.UseVisualStyleBackColor = true;
            // 
            // Type_relation_groupBox
            // 
            this.Type_relation_groupBox.Controls.Add(this.Ratio_radioButton);
            this.Type_relation_groupBox.Controls.Add(this.Difference_radioButton);
            this.Type_relation_groupBox.Location = new System.Drawing.Point(10, 170);
            this.Type_relation_groupBox.Name = "Type_relation_groupBox";
            this.Type_relation_groupBox.Size = new System.Drawing.Size(330, 75);
            this.Type_relation_groupBox.TabIndex = 1;
            this.Type_relation_groupBox.Text = "Сравнение со спокойным уровнем";
            // 
            // Ratio_radioButton
            // 
            this.Ratio_radioButton.AutoSize = true;
            this.Ratio_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Ratio_radioButton.Name = "Ratio_radioButton";
            this.Ratio_radioButton.Size = new System.Drawing.Size(75, 17);
            this.Ratio_radioButton.TabIndex = 0;
            this.Ratio_radioButton.TabStop = true;
            this.Ratio_radioButton.Text = "Отношение";
            this.Ratio_radioButton.UseVisualStyleBackColor = true;
            // 
            // Difference_radioButton
            // 
            this.Difference_radioButton.AutoSize = true;
            this.Difference_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Difference_radioButton.Name = "Difference_radioButton";
            this.Difference_radioButton.Size = new System.Drawing.Size(69, 17);
            this.Difference_radioButton.TabIndex = 1;
            this.Difference_radioButton.TabStop = true;
            this.Difference_radioButton.Text = "Разность";
            this.Difference_radioButton.UseVisualStyleBackColor = true;
            // 
            // Map_drawing_groupBox
            // 
            this.Map_drawing_groupBox.Controls.Add(this.Map_drawing_checkBox);
            this.Map_drawing_groupBox.Controls.Add(this.Automatic_source_select_checkBox);
            this.Map_drawing_groupBox.Controls.Add(this.Manual_source_choise_checkBox);
            this.Map_drawing_groupBox.Location = new System.Drawing.Point(360, 10);
            this.Map_drawing_groupBox.Name = "Map_drawing_groupBox";
            this.Map_drawing_groupBox.Size = new System.Drawing.Size(595, 100);
            this.Map_drawing_groupBox.TabIndex = 2;
            this.Map_drawing_groupBox.Text = "Карта";
            // 
            // Map_drawing_checkBox
            // 
            this.Map_drawing_checkBox.AutoSize = true;
            this.Map_drawing_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Map_drawing_checkBox.Name = "Map_drawing_checkBox";
            this.Map_drawing_checkBox.Size = new System.Drawing.Size(106, 17);
            this.Map_drawing_checkBox.TabIndex = 0;
            this.Map_drawing_checkBox.Text = "Рисовать карту";
            this.Map_drawing_checkBox.UseVisualStyleBackColor = true;
            // 
            // Automatic_source_select_checkBox
            // 
            this.Automatic_source_select_checkBox.AutoSize = true;
            this.Automatic_source_select_checkBox.Location = new System.Drawing.Point(15, 48);
            this.Automatic_source_select_checkBox.Name = "Automatic_source_select_checkBox";
            this.Automatic_source_select_checkBox.Size = new System.Drawing.Size(212, 17);
            this.Automatic_source_select_checkBox.TabIndex = 1;
            this.Automatic_source_select_checkBox.Text = "Автоматический выбор источников";
            this.Automatic_source_select_checkBox.UseVisualStyleBackColor = true;
            // 
            // Manual_source_choise_checkBox
            // 
            this.Manual_source_choise_checkBox.AutoSize = true;
            this.Manual_source_choise_checkBox.Location = new System.Drawing.Point(15, 71);
            this.Manual_source_choise_checkBox.Name = "Manual_source_choise_checkBox";
            this.Manual_source_choise_checkBox.Size = new System.Drawing.Size(162, 17);
            this.Manual_source_choise_checkBox.TabIndex = 2;
            this.Manual_source_choise_checkBox.Text = "Ручной выбор источников";
            this.Manual_source_choise_checkBox.UseVisualStyleBackColor = true;
            // 
            // Color_groupBox
            // 
            this.Color_groupBox.Controls.Add(this.Color_label);
            this.Color_groupBox.Controls.Add(this.Parameter_label);
            this.Color_groupBox.Controls.Add(this.label10);
            this.Color_groupBox.Controls.Add(this.Red_checkBox);
            this.Color_groupBox.Controls.Add(this.label3);
            this.Color_groupBox.Controls.Add(this.Red_textBox);
            this.Color_groupBox.Controls.Add(this.Red_is_marker_checkBox);
            this.Color_groupBox.Controls.Add(this.Green_checkBox);
            this.Color_groupBox.Controls.Add(this.label5);
            this.Color_groupBox.Controls.Add(this.Green_min_textBox);
            this.Color_groupBox.Controls.Add(this.label6);
            this.Color_groupBox.Controls.Add(this.Green_max_textBox);
            this.Color_groupBox.Controls.Add(this.Green_is_marker_checkBox);
            this.Color_groupBox.Controls.Add(this.Blue_checkBox);
            this.Color_groupBox.Controls.Add(this.label7);
            this.Color_groupBox.Controls.Add(this.Blue_min_textBox);
            this.Color_groupBox.Controls.Add(this.label8);
            this.Color_groupBox.Controls.Add(this.Blue_max_textBox);
            this.Color_groupBox.Controls.Add(this.Blue_is_marker_checkBox);
            this.Color_groupBox.Controls.Add(this.Black_checkBox);
            this.Color_groupBox.Controls.Add(this.label9);
            this.Color_groupBox.Controls.Add(this.Black_textBox);
            this.Color_groupBox.Controls.Add(this.Black_is_marker_checkBox);
            this.Color_groupBox.Location = new System.Drawing.Point(360, 120);
            this.Color_groupBox.Name = "Color_groupBox";
            this.Color_groupBox.Size = new System.Drawing.Size(595, 150);
            this.Color_groupBox.TabIndex = 3;
            this.Color_groupBox.Text = "Цвета точек";
            // 
            // Color_label
            // 
            this.Color_label.AutoSize = true;
            this.Color_label.Location = new System.Drawing.Point(15, 22);
            this.Color_label.Name = "Color_label";
            this.Color_label.Size = new System.Drawing.Size(26, 13);
            this.Color_label.TabIndex = 0;
            this.Color_label.Text = "Цвет";
            // 
            // Parameter_label
            // 
            this.Parameter_label.AutoSize = true;
            this.Parameter_label.Location = new System.Drawing.Point(150, 22);
            this.Parameter_label.Name = "Parameter_label";
            this.Parameter_label.Size = new System.Drawing.Size(113, 13);
            this.Parameter_label.TabIndex = 1;
            this.Parameter_label.Text = "Значение параметра";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(430, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(39, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Маркер";
            // 
            // Red_checkBox
            // 
            this.Red_checkBox.AutoSize = true;
            this.Red_checkBox.Location = new System.Drawing.Point(15, 45);
            this.Red_checkBox.Name = "Red_checkBox";
            this.Red_checkBox.Size = new System.Drawing.Size(63, 17);
            this.Red_checkBox.TabIndex = 3;
            this.Red_checkBox.Text = "Красный";
            this.Red_checkBox.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(150, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "больше";
            // 
            // Red_textBox
            // 
            this.Red_textBox.Location = new System.Drawing.Point(280, 43);
            this.Red_textBox.Name = "Red_textBox";
            this.Red_textBox.Size = new System.Drawing.Size(60, 20);
            this.Red_textBox.TabIndex = 5;
            // 
            // Red_is_marker_checkBox
            // 
            this.Red_is_marker_checkBox.AutoSize = true;
            this.Red_is_marker_checkBox.Location = new System.Drawing.Point(440, 45);
            this.Red_is_marker_checkBox.Name = "Red_is_marker_checkBox";
            this.Red_is_marker_checkBox.Size = new System.Drawing.Size(15, 17);
            this.Red_is_marker_checkBox.TabIndex = 6;
            this.Red_is_marker_checkBox.Text = "";
            this.Red_is_marker_checkBox.UseVisualStyleBackColor = true;
            // 
            // Green_checkBox
            // 
            this.Green_checkBox.AutoSize = true;
            this.Green_checkBox.Location = new System.Drawing.Point(15, 70);
            this.Green_checkBox.Name = "Green_checkBox";
            this.Green_checkBox.Size = new System.Drawing.Size(63, 17);
            this.Green_checkBox.TabIndex = 7;
            this.Green_checkBox.Text = "Зелёный";
            this.Green_checkBox.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(150, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "от";
            // 
            // Green_min_textBox
            // 
            this.Green_min_textBox.Location = new System.Drawing.Point(180, 68);
            this.Green_min_textBox.Name = "Green_min_textBox";
            this.Green_min_textBox.Size = new System.Drawing.Size(60, 20);
            this.Green_min_textBox.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(250, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "до";
            // 
            // Green_max_textBox
            // 
            this.Green_max_textBox.Location = new System.Drawing.Point(280, 68);
            this.Green_max_textBox.Name = "Green_max_textBox";
            this.Green_max_textBox.Size = new System.Drawing.Size(60, 20);
            this.Green_max_textBox.TabIndex = 11;
            // 
            // Green_is_marker_checkBox
            // 
            this.Green_is_marker_checkBox.AutoSize = true;
            this.Green_is_marker_checkBox.Location = new System.Drawing.Point(440, 70);
            this.Green_is_marker_checkBox.Name = "Green_is_marker_checkBox";
            this.Green_is_marker_checkBox.Size = new System.Drawing.Size(15, 17);
            this.Green_is_marker_checkBox.TabIndex = 12;
            this.Green_is_marker_checkBox.Text = "";
            this.Green_is_marker_checkBox.UseVisualStyleBackColor = true;
            // 
            // Blue_checkBox
            // 
            this.Blue_checkBox.AutoSize = true;
            this.Blue_checkBox.Location = new System.Drawing.Point(15, 95);
            this.Blue_checkBox.Name = "Blue_checkBox";
            this.Blue_checkBox.Size = new System.Drawing.Size(51, 17);
            this.Blue_checkBox.TabIndex = 13;
            this.Blue_checkBox.Text = "Синий";
            this.Blue_checkBox.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(150, 97);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "от";
            // 
            // Blue_min_textBox
            // 
            this.Blue_min_textBox.Location = new System.Drawing.Point(180, 93);
            this.Blue_min_textBox.Name = "Blue_min_textBox";
            this.Blue_min_textBox.Size = new System.Drawing.Size(60, 20);
            this.Blue_min_textBox.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(250, 97);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "до";
            // 
            // Blue_max_textBox
            // 
            this.Blue_max_textBox.Location = new System.Drawing.Point(280, 93);
            this.Blue_max_textBox.Name = "Blue_max_textBox";
            this.Blue_max_textBox.Size = new System.Drawing.Size(60, 20);
            this.Blue_max_textBox.TabIndex = 17;
            // 
            // Blue_is_marker_checkBox
            // 
            this.Blue_is_marker_checkBox.AutoSize = true;
            this.Blue_is_marker_checkBox.Location = new System.Drawing.Point(440, 95);
            this.Blue_is_marker_checkBox.Name = "Blue_is_marker_checkBox";
            this.Blue_is_marker_checkBox.Size = new System.Drawing.Size(15, 17);
            this.Blue_is_marker_checkBox.TabIndex = 18;
            this.Blue_is_marker_checkBox.Text = "";
            this.Blue_is_marker_checkBox.UseVisualStyleBackColor = true;
            // 
            // Black_checkBox
            // 
            this.Black_checkBox.AutoSize = true;
            this.Black_checkBox.Location = new System.Drawing.Point(15, 120);
            this.Black_checkBox.Name = "Black_checkBox";
            this.Black_checkBox.Size = new System.Drawing.Size(57, 17);
            this.Black_checkBox.TabIndex = 19;
            this.Black_checkBox.Text = "Чёрный";
            this.Black_checkBox.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(150, 122);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "меньше";
            // 
            // Black_textBox
            // 
            this.Black_textBox.Location = new System.Drawing.Point(280, 118);
            this.Black_textBox.Name = "Black_textBox";
            this.Black_textBox.Size = new System.Drawing.Size(60, 20);
            this.Black_textBox.TabIndex = 21;
            // 
            // Black_is_marker_checkBox
            // 
            this.Black_is_marker_checkBox.AutoSize = true;
            this.Black_is_marker_checkBox.Location = new System.Drawing.Point(440, 120);
            this.Black_is_marker_checkBox.Name = "Black_is_marker_checkBox";
            this.Black_is_marker_checkBox.Size = new System.Drawing.Size(15, 17);
            this.Black_is_marker_checkBox.TabIndex = 22;
            this.Black_is_marker_checkBox.Text = "";
            this.Black_is_marker_checkBox.UseVisualStyleBackColor = true;
            // 
            // Elong_limit_checkBox
            // 
            this.Elong_limit_checkBox.AutoSize = true;
            this.Elong_limit_checkBox.Location = new System.Drawing.Point(15, 285);
            this.Elong_limit_checkBox.Name = "Elong_limit_checkBox";
            this.Elong_limit_checkBox.Size = new System.Drawing.Size(168, 17);
            this.Elong_limit_checkBox.TabIndex = 4;
            this.Elong_limit_checkBox.Text = "Ограничить элонгацию: от";
            this.Elong_limit_checkBox.UseVisualStyleBackColor = true;
            // 
            // Min_elong_textBox
            // 
            this.Min_elong_textBox.Location = new System.Drawing.Point(240, 283);
            this.Min_elong_textBox.Name = "Min_elong_textBox";
            this.Min_elong_textBox.Size = new System.Drawing.Size(50, 20);
            this.Min_elong_textBox.TabIndex = 5;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(295, 287);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(14, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "до";
            // 
            // Max_elong_textBox
            // 
            this.Max_elong_textBox.Location = new System.Drawing.Point(320, 283);
            this.Max_elong_textBox.Name = "Max_elong_textBox";
            this.Max_elong_textBox.Size = new System.Drawing.Size(50, 20);
            this.Max_elong_textBox.TabIndex = 7;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(375, 287);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(33, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "град.";
            // 
            // Event_checkBox
            // 
            this.Event_checkBox.AutoSize = true;
            this.Event_checkBox.Location = new System.Drawing.Point(15, 315);
            this.Event_checkBox.Name = "Event_checkBox";
            this.Event_checkBox.Size = new System.Drawing.Size(119, 17);
            this.Event_checkBox.TabIndex = 9;
            this.Event_checkBox.Text = "Отмечать события";
            this.Event_checkBox.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(180, 317);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(243, 13);
            this.label16.TabIndex = 10;
            this.label16.Text = "минимальное число источников в событии:";
            // 
            // Min_source_quantity_for_event_textBox
            // 
            this.Min_source_quantity_for_event_textBox.Location = new System.Drawing.Point(470, 313);
            this.Min_source_quantity_for_event_textBox.Name = "Min_source_quantity_for_event_textBox";
            this.Min_source_quantity_for_event_textBox.Size = new System.Drawing.Size(50, 20);
            this.Min_source_quantity_for_event_textBox.TabIndex = 11;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(15, 350);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(256, 13);
            this.label18.TabIndex = 12;
            this.label18.Text = "Файлы событий берутся из папки «События».";
            // 
            // Others_tab_Page
            // 
            this.Others_tab_Page.Controls.Add(this.Others_groupBox);
            this.Others_tab_Page.Controls.Add(this.Count_culmination_and_beam_groupBox);
            this.Others_tab_Page.Location = new System.Drawing.Point(4, 22);
            this.Others_tab_Page.Name = "Others_tab_Page";
            this.Others_tab_Page.Padding = new System.Windows.Forms.Padding(3);
            this.Others_tab_Page.Size = new System.Drawing.Size(968, 614);
            this.Others_tab_Page.TabIndex = 5;
            this.Others_tab_Page.Text = "Прочее";
            this.Others_tab_Page.UseVisualStyleBackColor = true;
            // 
            // Others_groupBox
            // 
            this.Others_groupBox.Controls.Add(this.Others_precess_count_checkBox);
            this.Others_groupBox.Controls.Add(this.Others_elongation_count_checkBox);
            this.Others_groupBox.Controls.Add(this.label13);
            this.Others_groupBox.Location = new System.Drawing.Point(10, 10);
            this.Others_groupBox.Name = "Others_groupBox";
            this.Others_groupBox.Size = new System.Drawing.Size(520, 100);
            this.Others_groupBox.TabIndex = 0;
            this.Others_groupBox.Text = "Вычисления для источников из файла sources.txt";
            // 
            // Others_precess_count_checkBox
            // 
            this.Others_precess_count_checkBox.AutoSize = true;
            this.Others_precess_count_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Others_precess_count_checkBox.Name = "Others_precess_count_checkBox";
            this.Others_precess_count_checkBox.Size = new System.Drawing.Size(137, 17);
            this.Others_precess_count_checkBox.TabIndex = 0;
            this.Others_precess_count_checkBox.Text = "Прецессия координат";
            this.Others_precess_count_checkBox.UseVisualStyleBackColor = true;
            // 
            // Others_elongation_count_checkBox
            // 
            this.Others_elongation_count_checkBox.AutoSize = true;
            this.Others_elongation_count_checkBox.Location = new System.Drawing.Point(15, 48);
            this.Others_elongation_count_checkBox.Name = "Others_elongation_count_checkBox";
            this.Others_elongation_count_checkBox.Size = new System.Drawing.Size(75, 17);
            this.Others_elongation_count_checkBox.TabIndex = 1;
            this.Others_elongation_count_checkBox.Text = "Элонгация";
            this.Others_elongation_count_checkBox.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 75);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(281, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Даты берутся с вкладки «Вырезание источника».";
            // 
            // Count_culmination_and_beam_groupBox
            // 
            this.Count_culmination_and_beam_groupBox.Controls.Add(this.Count_culmination_and_beam_checkBox);
            this.Count_culmination_and_beam_groupBox.Controls.Add(this.Others_by_dates_radioButton);
            this.Count_culmination_and_beam_groupBox.Controls.Add(this.Others_by_sources_radioButton);
            this.Count_culmination_and_beam_groupBox.Location = new System.Drawing.Point(10, 120);
            this.Count_culmination_and_beam_groupBox.Name = "Count_culmination_and_beam_groupBox";
            this.Count_culmination_and_beam_groupBox.Size = new System.Drawing.Size(520, 100);
            this.Count_culmination_and_beam_groupBox.TabIndex = 1;
            this.Count_culmination_and_beam_groupBox.Text = "Время кульминации и номер луча";
            // 
            // Count_culmination_and_beam_checkBox
            // 
            this.Count_culmination_and_beam_checkBox.AutoSize = true;
            this.Count_culmination_and_beam_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Count_culmination_and_beam_checkBox.Name = "Count_culmination_and_beam_checkBox";
            this.Count_culmination_and_beam_checkBox.Size = new System.Drawing.Size(268, 17);
            this.Count_culmination_and_beam_checkBox.TabIndex = 0;
            this.Count_culmination_and_beam_checkBox.Text = "Вычислить время кульминации и номер луча";
            this.Count_culmination_and_beam_checkBox.UseVisualStyleBackColor = true;
            // 
            // Others_by_dates_radioButton
            // 
            this.Others_by_dates_radioButton.AutoSize = true;
            this.Others_by_dates_radioButton.Location = new System.Drawing.Point(35, 48);
            this.Others_by_dates_radioButton.Name = "Others_by_dates_radioButton";
            this.Others_by_dates_radioButton.Size = new System.Drawing.Size(69, 17);
            this.Others_by_dates_radioButton.TabIndex = 1;
            this.Others_by_dates_radioButton.TabStop = true;
            this.Others_by_dates_radioButton.Text = "По датам";
            this.Others_by_dates_radioButton.UseVisualStyleBackColor = true;
            // 
            // Others_by_sources_radioButton
            // 
            this.Others_by_sources_radioButton.AutoSize = true;
            this.Others_by_sources_radioButton.Location = new System.Drawing.Point(35, 71);
            this.Others_by_sources_radioButton.Name = "Others_by_sources_radioButton";
            this.Others_by_sources_radioButton.Size = new System.Drawing.Size(100, 17);
            this.Others_by_sources_radioButton.TabIndex = 2;
            this.Others_by_sources_radioButton.TabStop = true;
            this.Others_by_sources_radioButton.Text = "По источникам";
            this.Others_by_sources_radioButton.UseVisualStyleBackColor = true;
            // 
            // Source_picture_tabPage
            // 
            this.Source_picture_tabPage.Controls.Add(this.Picture_of_sourse_groupBox);
            this.Source_picture_tabPage.Controls.Add(this.Scint_index_in_picture_groupBox);
            this.Source_picture_tabPage.Controls.Add(this.Theoretical_spectra_groupBox);
            this.Source_picture_tabPage.Controls.Add(this.Spectr_drowing_checkBox);
            this.Source_picture_tabPage.Controls.Add(this.Break_freaquency_drowing_checkBox);
            this.Source_picture_tabPage.Controls.Add(this.Marking_spectrum_fragment_checkBox);
            this.Source_picture_tabPage.Controls.Add(this.Marking_checkBox);
            this.Source_picture_tabPage.Controls.Add(this.button11);
            this.Source_picture_tabPage.Controls.Add(this.Averaging_in_picture_checkBox);
            this.Source_picture_tabPage.Controls.Add(this.Averaging_in_picture_textBox);
            this.Source_picture_tabPage.Controls.Add(this.label12);
            this.Source_picture_tabPage.Location = new System.Drawing.Point(4, 22);
            this.Source_picture_tabPage.Name = "Source_picture_tabPage";
            this.Source_picture_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.Source_picture_tabPage.Size = new System.Drawing.Size(968, 614);
            this.Source_picture_tabPage.TabIndex = 6;
            this.Source_picture_tabPage.Text = "Рисование источника";
            this.Source_picture_tabPage.UseVisualStyleBackColor = true;
            // 
            // Picture_of_sourse_groupBox
            // 
            this.Picture_of_sourse_groupBox.Controls.Add(this.Picture_height_from_signal_radioButton);
            this.Picture_of_sourse_groupBox.Controls.Add(this.Picture_height_from_sourcse_radioButton);
            this.Picture_of_sourse_groupBox.Controls.Add(this.label11);
            this.Picture_of_sourse_groupBox.Controls.Add(this.Source_part_in_picture_textBox);
            this.Picture_of_sourse_groupBox.Location = new System.Drawing.Point(10, 10);
            this.Picture_of_sourse_groupBox.Name = "Picture_of_sourse_groupBox";
            this.Picture_of_sourse_groupBox.Size = new System.Drawing.Size(460, 105);
            this.Picture_of_sourse_groupBox.TabIndex = 0;
            this.Picture_of_sourse_groupBox.Text = "Высота картинки";
            // 
            // Picture_height_from_signal_radioButton
            // 
            this.Picture_height_from_signal_radioButton.AutoSize = true;
            this.Picture_height_from_signal_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Picture_height_from_signal_radioButton.Name = "Picture_height_from_signal_radioButton";
            this.Picture_height_from_signal_radioButton.Size = new System.Drawing.Size(82, 17);
            this.Picture_height_from_signal_radioButton.TabIndex = 0;
            this.Picture_height_from_signal_radioButton.TabStop = true;
            this.Picture_height_from_signal_radioButton.Text = "По сигналу";
            this.Picture_height_from_signal_radioButton.UseVisualStyleBackColor = true;
            // 
            // Picture_height_from_sourcse_radioButton
            // 
            this.Picture_height_from_sourcse_radioButton.AutoSize = true;
            this.Picture_height_from_sourcse_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Picture_height_from_sourcse_radioButton.Name = "Picture_height_from_sourcse_radioButton";
            this.Picture_height_from_sourcse_radioButton.Size = new System.Drawing.Size(94, 17);
            this.Picture_height_from_sourcse_radioButton.TabIndex = 1;
            this.Picture_height_from_sourcse_radioButton.TabStop = true;
            this.Picture_height_from_sourcse_radioButton.Text = "По источнику";
            this.Picture_height_from_sourcse_radioButton.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(35, 76);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(206, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "доля источника в высоте картинки:";
            // 
            // Source_part_in_picture_textBox
            // 
            this.Source_part_in_picture_textBox.Location = new System.Drawing.Point(290, 73);
            this.Source_part_in_picture_textBox.Name = "Source_part_in_picture_textBox";
            this.Source_part_in_picture_textBox.Size = new System.Drawing.Size(50, 20);
            this.Source_part_in_picture_textBox.TabIndex = 3;
            this.Source_part_in_picture_textBox.Text = "2/3";
            // 
            // Scint_index_in_picture_groupBox
            // 
            this.Scint_index_in_picture_groupBox.Controls.Add(this.Classic_scint_index_in_picture_radioButton);
            this.Scint_index_in_picture_groupBox.Controls.Add(this.Scint_index_form_fragment_in_picture_radioButton);
            this.Scint_index_in_picture_groupBox.Controls.Add(this.Scint_index_from_power_spectrum_in_picture_radioButton);
            this.Scint_index_in_picture_groupBox.Controls.Add(this.None_scint_index_in_picture_radioButton);
            this.Scint_index_in_picture_groupBox.Location = new System.Drawing.Point(10, 125);
            this.Scint_index_in_picture_groupBox.Name = "Scint_index_in_picture_groupBox";
            this.Scint_index_in_picture_groupBox.Size = new System.Drawing.Size(460, 125);
            this.Scint_index_in_picture_groupBox.TabIndex = 1;
            this.Scint_index_in_picture_groupBox.Text = "Индекс мерцаний на картинке";
            // 
            // Classic_scint_index_in_picture_radioButton
            // 
            this.Classic_scint_index_in_picture_radioButton.AutoSize = true;
            this.Classic_scint_index_in_picture_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Classic_scint_index_in_picture_radioButton.Name = "Classic_scint_index_in_picture_radioButton";
            this.Classic_scint_index_in_picture_radioButton.Size = new System.Drawing.Size(94, 17);
            this.Classic_scint_index_in_picture_radioButton.TabIndex = 0;
            this.Classic_scint_index_in_picture_radioButton.TabStop = true;
            this.Classic_scint_index_in_picture_radioButton.Text = "Классический";
            this.Classic_scint_index_in_picture_radioButton.UseVisualStyleBackColor = true;
            // 
            // Scint_index_form_fragment_in_picture_radioButton
            // 
            this.Scint_index_form_fragment_in_picture_radioButton.AutoSize = true;
            this.Scint_index_form_fragment_in_picture_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Scint_index_form_fragment_in_picture_radioButton.Name = "Scint_index_form_fragment_in_picture_radioButton";
            this.Scint_index_form_fragment_in_picture_radioButton.Size = new System.Drawing.Size(100, 17);
            this.Scint_index_form_fragment_in_picture_radioButton.TabIndex = 1;
            this.Scint_index_form_fragment_in_picture_radioButton.TabStop = true;
            this.Scint_index_form_fragment_in_picture_radioButton.Text = "По фрагментам";
            this.Scint_index_form_fragment_in_picture_radioButton.UseVisualStyleBackColor = true;
            // 
            // Scint_index_from_power_spectrum_in_picture_radioButton
            // 
            this.Scint_index_from_power_spectrum_in_picture_radioButton.AutoSize = true;
            this.Scint_index_from_power_spectrum_in_picture_radioButton.Location = new System.Drawing.Point(15, 71);
            this.Scint_index_from_power_spectrum_in_picture_radioButton.Name = "Scint_index_from_power_spectrum_in_picture_radioButton";
            this.Scint_index_from_power_spectrum_in_picture_radioButton.Size = new System.Drawing.Size(137, 17);
            this.Scint_index_from_power_spectrum_in_picture_radioButton.TabIndex = 2;
            this.Scint_index_from_power_spectrum_in_picture_radioButton.TabStop = true;
            this.Scint_index_from_power_spectrum_in_picture_radioButton.Text = "По спектру мощности";
            this.Scint_index_from_power_spectrum_in_picture_radioButton.UseVisualStyleBackColor = true;
            // 
            // None_scint_index_in_picture_radioButton
            // 
            this.None_scint_index_in_picture_radioButton.AutoSize = true;
            this.None_scint_index_in_picture_radioButton.Location = new System.Drawing.Point(15, 94);
            this.None_scint_index_in_picture_radioButton.Name = "None_scint_index_in_picture_radioButton";
            this.None_scint_index_in_picture_radioButton.Size = new System.Drawing.Size(100, 17);
            this.None_scint_index_in_picture_radioButton.TabIndex = 3;
            this.None_scint_index_in_picture_radioButton.TabStop = true;
            this.None_scint_index_in_picture_radioButton.Text = "Не показывать";
            this.None_scint_index_in_picture_radioButton.UseVisualStyleBackColor = true;
            // 
            // Theoretical_spectra_groupBox
            // 
            this.Theoretical_spectra_groupBox.Controls.Add(this.Optimal_theoretical_spectr_radioButton);
            this.Theoretical_spectra_groupBox.Controls.Add(this.Any_theoretical_spectr_radiobutton);
            this.Theoretical_spectra_groupBox.Controls.Add(this.Any_theoretical_spectr_button);
            this.Theoretical_spectra_groupBox.Controls.Add(this.None_theoretical_spectr_radioButton);
            this.Theoretical_spectra_groupBox.Location = new System.Drawing.Point(490, 10);
            this.Theoretical_spectra_groupBox.Name = "Theoretical_spectra_groupBox";
            this.Theoretical_spectra_groupBox.Size = new System.Drawing.Size(465, 125);
            this.Theoretical_spectra_groupBox.TabIndex = 2;
            this.Theoretical_spectra_groupBox.Text = "Теоретический спектр на картинке";
            // 
            // Optimal_theoretical_spectr_radioButton
            // 
            this.Optimal_theoretical_spectr_radioButton.AutoSize = true;
            this.Optimal_theoretical_spectr_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Optimal_theoretical_spectr_radioButton.Name = "Optimal_theoretical_spectr_radioButton";
            this.Optimal_theoretical_spectr_radioButton.Size = new System.Drawing.Size(175, 17);
            this.Optimal_theoretical_spectr_radioButton.TabIndex = 0;
            this.Optimal_theoretical_spectr_radioButton.TabStop = true;
            this.Optimal_theoretical_spectr_radioButton.Text = "Самый похожий на реальный";
            this.Optimal_theoretical_spectr_radioButton.UseVisualStyleBackColor = true;
            // 
            // Any_theoretical_spectr_radiobutton
            // 
            this.Any_theoretical_spectr_radiobutton.AutoSize = true;
            this.Any_theoretical_spectr_radiobutton.Location = new System.Drawing.Point(15, 48);
            this.Any_theoretical_spectr_radiobutton.Name = "Any_theoretical_spectr_radiobutton";
            this.Any_theoretical_spectr_radiobutton.Size = new System.Drawing.Size(137, 17);
            this.Any_theoretical_spectr_radiobutton.TabIndex = 1;
            this.Any_theoretical_spectr_radiobutton.TabStop = true;
            this.Any_theoretical_spectr_radiobutton.Text = "Из выбранного файла";
            this.Any_theoretical_spectr_radiobutton.UseVisualStyleBackColor = true;
            // 
            // Any_theoretical_spectr_button
            // 
            this.Any_theoretical_spectr_button.Location = new System.Drawing.Point(35, 70);
            this.Any_theoretical_spectr_button.Name = "Any_theoretical_spectr_button";
            this.Any_theoretical_spectr_button.Size = new System.Drawing.Size(220, 23);
            this.Any_theoretical_spectr_button.TabIndex = 2;
            this.Any_theoretical_spectr_button.Text = "Выбрать файл со спектром";
            this.Any_theoretical_spectr_button.UseVisualStyleBackColor = true;
            this.Any_theoretical_spectr_button.Click += new System.EventHandler(this.Any_theoretical_spectr_button_Click);
            // 
            // None_theoretical_spectr_radioButton
            // 
            this.None_theoretical_spectr_radioButton.AutoSize = true;
            this.None_theoretical_spectr_radioButton.Location = new System.Drawing.Point(15, 98);
            this.None_theoretical_spectr_radioButton.Name = "None_theoretical_spectr_radioButton";
            this.None_theoretical_spectr_radioButton.Size = new System.Drawing.Size(88, 17);
            this.None_theoretical_spectr_radioButton.TabIndex = 3;
            this.None_theoretical_spectr_radioButton.TabStop = true;
            this.None_theoretical_spectr_radioButton.Text = "Не рисовать";
            this.None_theoretical_spectr_radioButton.UseVisualStyleBackColor = true;
            // 
            // Spectr_drowing_checkBox
            // 
            this.Spectr_drowing_checkBox.AutoSize = true;
            this.Spectr_drowing_checkBox.Location = new System.Drawing.Point(495, 150);
            this.Spectr_drowing_checkBox.Name = "Spectr_drowing_checkBox";
            this.Spectr_drowing_checkBox.Size = new System.Drawing.Size(113, 17);
            this.Spectr_drowing_checkBox.TabIndex = 3;
            this.Spectr_drowing_checkBox.Text = "Рисовать спектр";
            this.Spectr_drowing_checkBox.UseVisualStyleBackColor = true;
            // 
            // Break_freaquency_drowing_checkBox
            // 
            this.Break_freaquency_drowing_checkBox.AutoSize = true;
            this.Break_freaquency_drowing_checkBox.Location = new System.Drawing.Point(495, 175);
            this.Break_freaquency_drowing_checkBox.Name = "Break_freaquency_drowing_checkBox";
            this.Break_freaquency_drowing_checkBox.Size = new System.Drawing.Size(162, 17);
            this.Break_freaquency_drowing_checkBox.TabIndex = 4;
            this.Break_freaquency_drowing_checkBox.Text = "Отмечать частоту излома";
            this.Break_freaquency_drowing_checkBox.UseVisualStyleBackColor = true;
            // 
            // Marking_spectrum_fragment_checkBox
            // 
            this.Marking_spectrum_fragment_checkBox.AutoSize = true;
            this.Marking_spectrum_fragment_checkBox.Location = new System.Drawing.Point(495, 200);
            this.Marking_spectrum_fragment_checkBox.Name = "Marking_spectrum_fragment_checkBox";
            this.Marking_spectrum_fragment_checkBox.Size = new System.Drawing.Size(175, 17);
            this.Marking_spectrum_fragment_checkBox.TabIndex = 5;
            this.Marking_spectrum_fragment_checkBox.Text = "Отмечать фрагмент спектра";
            this.Marking_spectrum_fragment_checkBox.UseVisualStyleBackColor = true;
            // 
            // Marking_checkBox
            // 
            this.Marking_checkBox.AutoSize = true;
            this.Marking_checkBox.Location = new System.Drawing.Point(495, 225);
            this.Marking_checkBox.Name = "Marking_checkBox";
            this.Marking_checkBox.Size = new System.Drawing.Size(125, 17);
            this.Marking_checkBox.TabIndex = 6;
            this.Marking_checkBox.Text = "Отмечать источник";
            this.Marking_checkBox.UseVisualStyleBackColor = true;
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(700, 221);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(25, 23);
            this.button11.TabIndex = 7;
            this.button11.Text = "?";
            this.button11.UseVisualStyleBackColor = true;
            // 
            // Averaging_in_picture_checkBox
            // 
            this.Averaging_in_picture_checkBox.AutoSize = true;
            this.Averaging_in_picture_checkBox.Location = new System.Drawing.Point(495, 250);
            this.Averaging_in_picture_checkBox.Name = "Averaging_in_picture_checkBox";
            this.Averaging_in_picture_checkBox.Size = new System.Drawing.Size(156, 17);
            this.Averaging_in_picture_checkBox.TabIndex = 8;
            this.Averaging_in_picture_checkBox.Text = "Усреднить на экране по";
            this.Averaging_in_picture_checkBox.UseVisualStyleBackColor = true;
            // 
            // Averaging_in_picture_textBox
            // 
            this.Averaging_in_picture_textBox.Location = new System.Drawing.Point(700, 248);
            this.Averaging_in_picture_textBox.Name = "Averaging_in_picture_textBox";
            this.Averaging_in_picture_textBox.Size = new System.Drawing.Size(50, 20);
            this.Averaging_in_picture_textBox.TabIndex = 9;
            this.Averaging_in_picture_textBox.Text = "1";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(755, 251);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(8, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "с";
            // 
            // Calibration_tabPage
            // 
            this.Calibration_tabPage.Controls.Add(this.Calibration_groupBox);
            this.Calibration_tabPage.Controls.Add(this.Calibration_method_groupBox);
            this.Calibration_tabPage.Controls.Add(this.Calibration_rectangles_groupBox);
            this.Calibration_tabPage.Controls.Add(this.Rectangle_search_groupBox);
            this.Calibration_tabPage.Controls.Add(this.Source_calibration_groupBox);
            this.Calibration_tabPage.Location = new System.Drawing.Point(4, 22);
            this.Calibration_tabPage.Name = "Calibration_tabPage";
            this.Calibration_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.Calibration_tabPage.Size = new System.Drawing.Size(968, 614);
            this.Calibration_tabPage.TabIndex = 7;
            this.Calibration_tabPage.Text = "Калибровка";
            this.Calibration_tabPage.UseVisualStyleBackColor = true;
            // 
            // Calibration_groupBox
            // 
            this.Calibration_groupBox.Controls.Add(this.Calibration_yes_radioButton);
            this.Calibration_groupBox.Controls.Add(this.Calibration_no_radioButton);
            this.Calibration_groupBox.Location = new System.Drawing.Point(10, 10);
            this.Calibration_groupBox.Name = "Calibration_groupBox";
            this.Calibration_groupBox.Size = new System.Drawing.Size(330, 75);
            this.Calibration_groupBox.TabIndex = 0;
            this.Calibration_groupBox.Text = "Калибровка";
            // 
            // Calibration_yes_radioButton
            // 
            this.Calibration_yes_radioButton.AutoSize = true;
            this.Calibration_yes_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Calibration_yes_radioButton.Name = "Calibration_yes_radioButton";
            this.Calibration_yes_radioButton.Size = new System.Drawing.Size(88, 17);
            this.Calibration_yes_radioButton.TabIndex = 0;
            this.Calibration_yes_radioButton.TabStop = true;
            this.Calibration_yes_radioButton.Text = "Калибровать";
            this.Calibration_yes_radioButton.UseVisualStyleBackColor = true;
            // 
            // Calibration_no_radioButton
            // 
            this.Calibration_no_radioButton.AutoSize = true;
            this.Calibration_no_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Calibration_no_radioButton.Name = "Calibration_no_radioButton";
            this.Calibration_no_radioButton.Size = new System.Drawing.Size(106, 17);
            this.Calibration_no_radioButton.TabIndex = 1;
            this.Calibration_no_radioButton.TabStop = true;
            this.Calibration_no_radioButton.Text = "Не калибровать";
            this.Calibration_no_radioButton.UseVisualStyleBackColor = true;
            // 
            // Calibration_method_groupBox
            // 
            this.Calibration_method_groupBox.Controls.Add(this.Calibration_by_rectancle_checkBox);
            this.Calibration_method_groupBox.Controls.Add(this.Calibration_by_sources_checkBox);
            this.Calibration_method_groupBox.Location = new System.Drawing.Point(10, 95);
            this.Calibration_method_groupBox.Name = "Calibration_method_groupBox";
            this.Calibration_method_groupBox.Size = new System.Drawing.Size(330, 75);
            this.Calibration_method_groupBox.TabIndex = 1;
            this.Calibration_method_groupBox.Text = "Способ калибровки";
            // 
            // Calibration_by_rectancle_checkBox
            // 
            this.Calibration_by_rectancle_checkBox.AutoSize = true;
            this.Calibration_by_rectancle_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Calibration_by_rectancle_checkBox.Name = "Calibration_by_rectancle_checkBox";
            this.Calibration_by_rectancle_checkBox.Size = new System.Drawing.Size(100, 17);
            this.Calibration_by_rectancle_checkBox.TabIndex = 0;
            this.Calibration_by_rectancle_checkBox.Text = "По ступенькам";
            this.Calibration_by_rectancle_checkBox.UseVisualStyleBackColor = true;
            // 
            // Calibration_by_sources_checkBox
            // 
            this.Calibration_by_sources_checkBox.AutoSize = true;
            this.Calibration_by_sources_checkBox.Location = new System.Drawing.Point(15, 48);
            this.Calibration_by_sources_checkBox.Name = "Calibration_by_sources_checkBox";
            this.Calibration_by_sources_checkBox.Size = new System.Drawing.Size(100, 17);
            this.Calibration_by_sources_checkBox.TabIndex = 1;
            this.Calibration_by_sources_checkBox.Text = "По источникам";
            this.Calibration_by_sources_checkBox.UseVisualStyleBackColor = true;
            // 
            // Calibration_rectangles_groupBox
            // 
            this.Calibration_rectangles_groupBox.Controls.Add(this.Standart_rectangle_radioButton);
            this.Calibration_rectangles_groupBox.Controls.Add(this.Rectangle_by_file_radioButton);
            this.Calibration_rectangles_groupBox.Location = new System.Drawing.Point(360, 10);
            this.Calibration_rectangles_groupBox.Name = "Calibration_rectangles_groupBox";
            this.Calibration_rectangles_groupBox.Size = new System.Drawing.Size(360, 75);
            this.Calibration_rectangles_groupBox.TabIndex = 2;
            this.Calibration_rectangles_groupBox.Text = "Ступеньки";
            // 
            // Standart_rectangle_radioButton
            // 
            this.Standart_rectangle_radioButton.AutoSize = true;
            this.Standart_rectangle_radioButton.Location = new System.Drawing.Point(15, 25);
            this.Standart_rectangle_radioButton.Name = "Standart_rectangle_radioButton";
            this.Standart_rectangle_radioButton.Size = new System.Drawing.Size(88, 17);
            this.Standart_rectangle_radioButton.TabIndex = 0;
            this.Standart_rectangle_radioButton.TabStop = true;
            this.Standart_rectangle_radioButton.Text = "Стандартные";
            this.Standart_rectangle_radioButton.UseVisualStyleBackColor = true;
            // 
            // Rectangle_by_file_radioButton
            // 
            this.Rectangle_by_file_radioButton.AutoSize = true;
            this.Rectangle_by_file_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Rectangle_by_file_radioButton.Name = "Rectangle_by_file_radioButton";
            this.Rectangle_by_file_radioButton.Size = new System.Drawing.Size(162, 17);
            this.Rectangle_by_file_radioButton.TabIndex = 1;
            this.Rectangle_by_file_radioButton.TabStop = true;
            this.Rectangle_by_file_radioButton.Text = "Из файла Rectangles.txt";
            this.Rectangle_by_file_radioButton.UseVisualStyleBackColor = true;
            // 
            // Rectangle_search_groupBox
            // 
            this.Rectangle_search_groupBox.Controls.Add(this.All_rectangle_radioButton);
            this.Rectangle_search_groupBox.Controls.Add(this.Only_not_standart_rectangle_radioButton);
            this.Rectangle_search_groupBox.Controls.Add(this.None_rectangle_search_radioButton);
            this.Rectangle_search_groupBox.Controls.Add(this.Rectangle_drowing_checkBox);
            this.Rectangle_search_groupBox.Location = new System.Drawing.Point(360, 95);
            this.Rectangle_search_groupBox.Name = "Rectangle_search_groupBox";
            this.Rectangle_search_groupBox.Size = new System.Drawing.Size(360, 125);
            this.Rectangle_search_groupBox.TabIndex = 3;
            this.Rectangle_search_groupBox.Text = "Поиск ступенек для файла Rectangles.txt";
            // 
            // All_rectangle_radioButton
            // 
            this.All_rectangle_radioButton.AutoSize = true;
            this.All_rectangle_radioButton.Location = new System.Drawing.Point(15, 25);
            this.All_rectangle_radioButton.Name = "All_rectangle_radioButton";
            this.All_rectangle_radioButton.Size = new System.Drawing.Size(100, 17);
            this.All_rectangle_radioButton.TabIndex = 0;
            this.All_rectangle_radioButton.TabStop = true;
            this.All_rectangle_radioButton.Text = "Все ступеньки";
            this.All_rectangle_radioButton.UseVisualStyleBackColor = true;
            // 
            // Only_not_standart_rectangle_radioButton
            // 
            this.Only_not_standart_rectangle_radioButton.AutoSize = true;
            this.Only_not_standart_rectangle_radioButton.Location = new System.Drawing.Point(15, 48);
            this.Only_not_standart_rectangle_radioButton.Name = "Only_not_standart_rectangle_radioButton";
            this.Only_not_standart_rectangle_radioButton.Size = new System.Drawing.Size(144, 17);
            this.Only_not_standart_rectangle_radioButton.TabIndex = 1;
            this.Only_not_standart_rectangle_radioButton.TabStop = true;
            this.Only_not_standart_rectangle_radioButton.Text = "Только нестандартные";
            this.Only_not_standart_rectangle_radioButton.UseVisualStyleBackColor = true;
            // 
            // None_rectangle_search_radioButton
            // 
            this.None_rectangle_search_radioButton.AutoSize = true;
            this.None_rectangle_search_radioButton.Location = new System.Drawing.Point(15, 71);
            this.None_rectangle_search_radioButton.Name = "None_rectangle_search_radioButton";
            this.None_rectangle_search_radioButton.Size = new System.Drawing.Size(75, 17);
            this.None_rectangle_search_radioButton.TabIndex = 2;
            this.None_rectangle_search_radioButton.TabStop = true;
            this.None_rectangle_search_radioButton.Text = "Не искать";
            this.None_rectangle_search_radioButton.UseVisualStyleBackColor = true;
            // 
            // Rectangle_drowing_checkBox
            // 
            this.Rectangle_drowing_checkBox.AutoSize = true;
            this.Rectangle_drowing_checkBox.Location = new System.Drawing.Point(15, 98);
            this.Rectangle_drowing_checkBox.Name = "Rectangle_drowing_checkBox";
            this.Rectangle_drowing_checkBox.Size = new System.Drawing.Size(131, 17);
            this.Rectangle_drowing_checkBox.TabIndex = 3;
            this.Rectangle_drowing_checkBox.Text = "Рисовать ступеньки";
            this.Rectangle_drowing_checkBox.UseVisualStyleBackColor = true;
            // 
            // Source_calibration_groupBox
            // 
            this.Source_calibration_groupBox.Controls.Add(this.Calibration_list_reading_checkBox);
            this.Source_calibration_groupBox.Controls.Add(this.Calibration_source_info_checkBox);
            this.Source_calibration_groupBox.Controls.Add(this.Calibration_source_drowing_checkBox);
            this.Source_calibration_groupBox.Controls.Add(this.Calibration_sources_print_checkBox);
            this.Source_calibration_groupBox.Location = new System.Drawing.Point(10, 230);
            this.Source_calibration_groupBox.Name = "Source_calibration_groupBox";
            this.Source_calibration_groupBox.Size = new System.Drawing.Size(710, 125);
            this.Source_calibration_groupBox.TabIndex = 4;
            this.Source_calibration_groupBox.Text = "Калибровка по источникам";
            // 
            // Calibration_list_reading_checkBox
            // 
            this.Calibration_list_reading_checkBox.AutoSize = true;
            this.Calibration_list_reading_checkBox.Location = new System.Drawing.Point(15, 25);
            this.Calibration_list_reading_checkBox.Name = "Calibration_list_reading_checkBox";
            this.Calibration_list_reading_checkBox.Size = new System.Drawing.Size(478, 17);
            this.Calibration_list_reading_checkBox.TabIndex = 0;
            this.Calibration_list_reading_checkBox.Text = "Составить список калибровочных источников заново (иначе прочитать готовый)";
            this.Calibration_list_reading_checkBox.UseVisualStyleBackColor = true;
            // 
            // Calibration_source_info_checkBox
            // 
            this.Calibration_source_info_checkBox.AutoSize = true;
            this.Calibration_source_info_checkBox.Location = new System.Drawing.Point(15, 48);
            this.Calibration_source_info_checkBox.Name = "Calibration_source_info_checkBox";
            this.Calibration_source_info_checkBox.Size = new System.Drawing.Size(237, 17);
            this.Calibration_source_info_checkBox.TabIndex = 1;
            this.Calibration_source_info_checkBox.Text = "Сведения о калибровочных источниках";
            this.Calibration_source_info_checkBox.UseVisualStyleBackColor = true;
            // 
            // Calibration_source_drowing_checkBox
            // 
            this.Calibration_source_drowing_checkBox.AutoSize = true;
            this.Calibration_source_drowing_checkBox.Location = new System.Drawing.Point(15, 71);
            this.Calibration_source_drowing_checkBox.Name = "Calibration_source_drowing_checkBox";
            this.Calibration_source_drowing_checkBox.Size = new System.Drawing.Size(218, 17);
            this.Calibration_source_drowing_checkBox.TabIndex = 2;
            this.Calibration_source_drowing_checkBox.Text = "Рисовать калибровочные источники";
            this.Calibration_source_drowing_checkBox.UseVisualStyleBackColor = true;
            // 
            // Calibration_sources_print_checkBox
            // 
            this.Calibration_sources_print_checkBox.AutoSize = true;
            this.Calibration_sources_print_checkBox.Location = new System.Drawing.Point(15, 94);
            this.Calibration_sources_print_checkBox.Name = "Calibration_sources_print_checkBox";
            this.Calibration_sources_print_checkBox.Size = new System.Drawing.Size(261, 17);
            this.Calibration_sources_print_checkBox.TabIndex = 3;
            this.Calibration_sources_print_checkBox.Text = "Записать калибровочные источники в файл";
            this.Calibration_sources_print_checkBox.UseVisualStyleBackColor = true;
            // 
            // Start_button
            // 
            this.Start_button.Location = new System.Drawing.Point(838, 662);
            this.Start_button.Name = "Start_button";
            this.Start_button.Size = new System.Drawing.Size(150, 40);
            this.Start_button.TabIndex = 1;
            this.Start_button.Text = "Начать работу";
            this.Start_button.UseVisualStyleBackColor = true;
            this.Start_button.Click += new System.EventHandler(this.Start_button_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 714);
            this.Controls.Add(this.TabControl_main);
            this.Controls.Add(this.Start_button);
            this.Name = "Form1";
            this.Text = "Обработка наблюдений БСА";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.TabControl_main.ResumeLayout(false);
            this.General_tabPage.ResumeLayout(false);
            this.General_tabPage.PerformLayout();
            this.Data_type_groupBox.ResumeLayout(false);
            this.Data_type_groupBox.PerformLayout();
            this.Regime_groupBox.ResumeLayout(false);
            this.Regime_groupBox.PerformLayout();
            this.source_cutting_tabPage.ResumeLayout(false);
            this.source_cutting_tabPage.PerformLayout();
            this.source_cutting_mode_selector_groupBox.ResumeLayout(false);
            this.source_cutting_mode_selector_groupBox.PerformLayout();
            this.Day_selector_groupBox.ResumeLayout(false);
            this.Day_selector_groupBox.PerformLayout();
            this.Data_selector_groupBox.ResumeLayout(false);
            this.Data_selector_groupBox.PerformLayout();
            this.File_selector_groupBox.ResumeLayout(false);
            this.File_selector_groupBox.PerformLayout();
            this.Add_beam_groupBox.ResumeLayout(false);
            this.Add_beam_groupBox.PerformLayout();
            this.source_processing_tabPage.ResumeLayout(false);
            this.source_processing_tabPage.PerformLayout();
            this.Size_and_turbulence_index_groupBox.ResumeLayout(false);
            this.Size_and_turbulence_index_groupBox.PerformLayout();
            this.Additional_groupBox.ResumeLayout(false);
            this.Additional_groupBox.PerformLayout();
            this.Count_groupBox.ResumeLayout(false);
            this.Count_groupBox.PerformLayout();
            this.Spectrum_groupBox.ResumeLayout(false);
            this.Spectrum_groupBox.PerformLayout();
            this.CME_tracing_tabePage.ResumeLayout(false);
            this.CME_tracing_tabePage.PerformLayout();
            this.CME_velocity_tabPage.ResumeLayout(false);
            this.CME_velocity_tabPage.PerformLayout();
            this.Type_parameter_groupBox.ResumeLayout(false);
            this.Type_parameter_groupBox.PerformLayout();
            this.Type_relation_groupBox.ResumeLayout(false);
            this.Type_relation_groupBox.PerformLayout();
            this.Map_drawing_groupBox.ResumeLayout(false);
            this.Map_drawing_groupBox.PerformLayout();
            this.Color_groupBox.ResumeLayout(false);
            this.Color_groupBox.PerformLayout();
            this.Others_tab_Page.ResumeLayout(false);
            this.Others_tab_Page.PerformLayout();
            this.Others_groupBox.ResumeLayout(false);
            this.Others_groupBox.PerformLayout();
            this.Count_culmination_and_beam_groupBox.ResumeLayout(false);
            this.Count_culmination_and_beam_groupBox.PerformLayout();
            this.Source_picture_tabPage.ResumeLayout(false);
            this.Source_picture_tabPage.PerformLayout();
            this.Picture_of_sourse_groupBox.ResumeLayout(false);
            this.Picture_of_sourse_groupBox.PerformLayout();
            this.Scint_index_in_picture_groupBox.ResumeLayout(false);
            this.Scint_index_in_picture_groupBox.PerformLayout();
            this.Theoretical_spectra_groupBox.ResumeLayout(false);
            this.Theoretical_spectra_groupBox.PerformLayout();
            this.Calibration_tabPage.ResumeLayout(false);
            this.Calibration_tabPage.PerformLayout();
            this.Calibration_groupBox.ResumeLayout(false);
            this.Calibration_groupBox.PerformLayout();
            this.Calibration_method_groupBox.ResumeLayout(false);
            this.Calibration_method_groupBox.PerformLayout();
            this.Calibration_rectangles_groupBox.ResumeLayout(false);
            this.Calibration_rectangles_groupBox.PerformLayout();
            this.Rectangle_search_groupBox.ResumeLayout(false);
            this.Rectangle_search_groupBox.PerformLayout();
            this.Source_calibration_groupBox.ResumeLayout(false);
            this.Source_calibration_groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
