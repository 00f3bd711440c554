/*
 * Declares the controls of the main window as fields of a partial Form1 class, and a constructor
 * that calls InitializeComponent. The fields have no initializers, so each holds null until
 * something assigns it. In this file the only code that runs on construction is that call. Tab
 * pages, group boxes and the radio buttons, check boxes, text boxes and list boxes inside them are
 * all just references here. Any layout, nesting or event wiring between them has to happen in that
 * initialization step or later.
 */
using System.Windows.Forms;
using Big_and_useful_program_Windows_6;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A TabPage is shown as a tab only after it is added to this control's TabPages
        /// collection. Declaring the tab page fields below does not add them.
        /// </summary>
        private System.Windows.Forms.TabControl TabControl_main;
        private System.Windows.Forms.TabPage General_tabPage;
        private System.Windows.Forms.TabPage source_cutting_tabPage;
        private System.Windows.Forms.GroupBox Data_type_groupBox;
        /// <summary>
        /// WinForms radio buttons with automatic checking clear each other when they share a parent
        /// container. Which of these buttons form one exclusive choice therefore depends on the
        /// group box or panel each is placed in, not on the order of these declarations.
        /// </summary>
        private System.Windows.Forms.RadioButton Short_data_radiobutton;
        private System.Windows.Forms.RadioButton RK16_radioButton;
        private System.Windows.Forms.GroupBox Regime_groupBox;
        private System.Windows.Forms.RadioButton CME_tracing_radioButton;
        private System.Windows.Forms.RadioButton Cutting_and_processing_sourse_radioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton CME_velocity_radioButton;
        /// <summary>
        /// A Label only displays Text. Nothing in this file writes a status into it, so it shows
        /// whatever text it is given at initialization or later.
        /// </summary>
        private System.Windows.Forms.Label Setting_status_lable;
        private System.Windows.Forms.TabPage source_processing_tabPage;
        private System.Windows.Forms.TabPage CME_tracing_tabePage;
        private System.Windows.Forms.TabPage CME_velocity_tabPage;
        /// <summary>
        /// This end-day box is private, while the begin year, month and day and the end year and
        /// month boxes further down are internal. Other types in the assembly can reach five of the
        /// six date boxes directly, but not this one.
        /// </summary>
        private System.Windows.Forms.TextBox end_day_textBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox source_cutting_mode_selector_groupBox;
        private System.Windows.Forms.RadioButton cutting_from_alpha_and_delta_radioButton;
        private System.Windows.Forms.RadioButton cutting_from_ready_array_radioButton;
        private System.Windows.Forms.RadioButton cutting_from_culmination_point_and_beam_number_radioButton;
        /// <summary>
        /// A Button has no effect when clicked until a Click handler is attached. Each help and
        /// action button declared here is inert until that wiring exists.
        /// </summary>
        private System.Windows.Forms.Button cutting_from_ready_array_help_button;
        private System.Windows.Forms.Button source_list_format_help_button;
        private System.Windows.Forms.GroupBox Day_selector_groupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label year_description_label;
        /// <summary>
        /// TextBox.Text is a string, and an empty box gives an empty string rather than null. A
        /// year typed here has to be parsed before numeric use, and the box itself enforces no
        /// format or range.
        /// </summary>
        private System.Windows.Forms.TextBox coordinate_year_textBox;
        private System.Windows.Forms.Label coordinate_description_label;
        /// <summary>
        /// Unlike the radio buttons, each CheckBox keeps its own Checked state. Any number of these
        /// options can be on at the same time.
        /// </summary>
        private System.Windows.Forms.CheckBox Flux_checkBox;
        private System.Windows.Forms.CheckBox Classic_scint_index_checkBox;
        private System.Windows.Forms.Button Classic_scint_index_help_button;
        private System.Windows.Forms.Button Flux_help_button;
        private System.Windows.Forms.Button Scint_index_from_partial_fragment_help_button;
        private System.Windows.Forms.CheckBox Scint_index_from_partial_fragment_checkBox;
        private System.Windows.Forms.Button Asymmetry_coefficient_help_button;
        private System.Windows.Forms.CheckBox Assimetry_coefficient_checkBox;
        private System.Windows.Forms.Button Scint_index_from_power_spectrum_help_button;
        private System.Windows.Forms.CheckBox Scint_index_from_power_spectrum_checkBox;
        private System.Windows.Forms.CheckBox Size_and_turbulence_index_checkBox;
        private System.Windows.Forms.CheckBox Writing_of_source_checkBox;
        private System.Windows.Forms.Button Size_and_turbulence_help_button;
        private System.Windows.Forms.CheckBox Picture_of_source_checkBox;
        private System.Windows.Forms.CheckBox Spectr_to_file_checkBox;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button Way_to_result_directory_button;
        private System.Windows.Forms.GroupBox Size_and_turbulence_index_groupBox;
        private System.Windows.Forms.RadioButton Turbulence_index_radioButton;
        private System.Windows.Forms.Label Angle_size_or_turbulence_label;
        private System.Windows.Forms.RadioButton Angle_size_radioButton;
        private System.Windows.Forms.Button Setting_reset_button;
        private System.Windows.Forms.Button Start_button;
        private System.Windows.Forms.Button Median_filter_help_button;
        private System.Windows.Forms.CheckBox median_filter_checkBox;
        private System.Windows.Forms.GroupBox Data_selector_groupBox;
        private System.Windows.Forms.RadioButton Search_of_source_in_all_files_radioButton;
        private System.Windows.Forms.RadioButton File_selector_by_date_from_form_radioButton;
        private System.Windows.Forms.CheckBox source_name_checkBox;
        private System.Windows.Forms.GroupBox File_selector_groupBox;
        private System.Windows.Forms.RadioButton Manual_file_selector_radioButton;
        private System.Windows.Forms.Button File_selector_button;
        /// <summary>
        /// Internal fields are visible to every type in this assembly, so other classes can read or
        /// set these date boxes without going through the form. Making them private would break any
        /// such access at compile time.
        /// </summary>
        internal System.Windows.Forms.TextBox begin_year_textBox;
        internal System.Windows.Forms.TextBox begin_month_textBox;
        internal System.Windows.Forms.TextBox begin_day_textBox;
        internal System.Windows.Forms.TextBox end_year_textBox;
        internal System.Windows.Forms.TextBox end_month_textBox;
        /// <summary>
        /// A ListBox reports SelectedIndex as -1 and SelectedItem as null when nothing is selected.
        /// Code reading the chosen band number has to handle that case before indexing with it.
        /// </summary>
        private System.Windows.Forms.ListBox Band_number_listBox;
        private System.Windows.Forms.Label Band_number_label;
        private System.Windows.Forms.Label Svertka_regime_label;
        private System.Windows.Forms.ListBox Svertka_regime_listBox;
        /// <summary>
        /// Internal like the date boxes, so other types in the assembly can read this radio
        /// button's Checked state directly.
        /// </summary>
        internal System.Windows.Forms.RadioButton Standart_way_radioButton;
        private System.Windows.Forms.CheckBox Paraneter_count_checkBox;
        private System.Windows.Forms.GroupBox Type_relation_groupBox;
        private System.Windows.Forms.RadioButton Difference_radioButton;
        private System.Windows.Forms.RadioButton Ratio_radioButton;
        private System.Windows.Forms.GroupBox Type_parameter_groupBox;
        private System.Windows.Forms.RadioButton Classic_scint_index_radioButton;
        private System.Windows.Forms.RadioButton Scint_index_from_spectrum_radioButton;
        private System.Windows.Forms.RadioButton Scint_index_from_fragments_radioButton;
        private System.Windows.Forms.RadioButton Kelvin_radioButton;
        private System.Windows.Forms.RadioButton Jan_radioButton;
        private System.Windows.Forms.GroupBox Map_drawing_groupBox;
        private System.Windows.Forms.CheckBox Map_drawing_checkBox;
        private System.Windows.Forms.CheckBox Automatic_source_select_checkBox;
        private System.Windows.Forms.CheckBox Manual_source_choise_checkBox;
        private System.Windows.Forms.GroupBox Color_groupBox;
        private System.Windows.Forms.CheckBox Red_checkBox;
        private System.Windows.Forms.Label Parameter_label;
        private System.Windows.Forms.Label Color_label;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Text boxes that pair with a colour check box hold bounds as plain strings. A minimum
        /// larger than its maximum, or non-numeric text, is not rejected by the TextBox.
        /// </summary>
        private System.Windows.Forms.TextBox Red_textBox;
        private System.Windows.Forms.CheckBox Green_checkBox;
        private System.Windows.Forms.CheckBox Blue_checkBox;
        private System.Windows.Forms.TextBox Green_max_textBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox Green_min_textBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox Blue_min_textBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox Black_textBox;
        private System.Windows.Forms.CheckBox Black_checkBox;
        private System.Windows.Forms.TextBox Blue_max_textBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox Green_is_marker_checkBox;
        private System.Windows.Forms.CheckBox Red_is_marker_checkBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox Elong_limit_checkBox;
        private System.Windows.Forms.CheckBox Black_is_marker_checkBox;
        private System.Windows.Forms.CheckBox Blue_is_marker_checkBox;
        /// <summary>
        /// The maximum and minimum elongation boxes also hold unparsed text. Nothing here keeps the
        /// minimum below the maximum or checks either against a range.
        /// </summary>
        private System.Windows.Forms.TextBox Max_elong_textBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox Min_elong_textBox;
        private System.Windows.Forms.CheckBox Event_checkBox;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// The minimum source quantity is read as text as well. Zero, negative or empty input
        /// reaches whoever parses it unchanged.
        /// </summary>
        private System.Windows.Forms.TextBox Min_source_quantity_for_event_textBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button CME_tracing_help_button;
        private System.Windows.Forms.CheckBox Elongation_checkBox;
        private System.Windows.Forms.Button Theoretical_spectra_button;
        /// <summary>
        /// Same selection rule as the band list: SelectedIndex is -1 until the user or code picks
        /// an entry.
        /// </summary>
        private System.Windows.Forms.ListBox Angle_size_or_turbulence_parameter_listBox;
        private System.Windows.Forms.TabPage Others_tab_Page;
        private System.Windows.Forms.GroupBox Others_groupBox;
        private System.Windows.Forms.CheckBox Others_elongation_count_checkBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox Others_precess_count_checkBox;
        private System.Windows.Forms.RadioButton Others_radioButton;
        private System.Windows.Forms.GroupBox Count_groupBox;
        private System.Windows.Forms.CheckBox Sigma_in_right_zero_checkBox;
        private System.Windows.Forms.CheckBox Sigma_in_left_zero_checkBox;
        private System.Windows.Forms.CheckBox Sigma_in_center_checkBox;
        private System.Windows.Forms.GroupBox Count_culmination_and_beam_groupBox;
        private System.Windows.Forms.CheckBox Count_culmination_and_beam_checkBox;
        private System.Windows.Forms.RadioButton Others_by_dates_radioButton;
        private System.Windows.Forms.RadioButton Others_by_sources_radioButton;
        private System.Windows.Forms.TabPage Source_picture_tabPage;
        private System.Windows.Forms.GroupBox Scint_index_in_picture_groupBox;
        private System.Windows.Forms.RadioButton None_scint_index_in_picture_radioButton;
        private System.Windows.Forms.RadioButton Scint_index_form_fragment_in_picture_radioButton;
        private System.Windows.Forms.RadioButton Classic_scint_index_in_picture_radioButton;
        private System.Windows.Forms.GroupBox Picture_of_sourse_groupBox;
        private System.Windows.Forms.GroupBox Theoretical_spectra_groupBox;
        private System.Windows.Forms.Button Any_theoretical_spectr_button;
        private System.Windows.Forms.RadioButton None_theoretical_spectr_radioButton;
        private System.Windows.Forms.RadioButton Any_theoretical_spectr_radiobutton;
        private System.Windows.Forms.RadioButton Optimal_theoretical_spectr_radioButton;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// The averaging amount is a string in a TextBox. It is independent of whether the
        /// averaging check box beside it is checked, so a value can be present while the option is
        /// off.
        /// </summary>
        private System.Windows.Forms.TextBox Averaging_in_picture_textBox;
        private System.Windows.Forms.CheckBox Averaging_in_picture_checkBox;
        private System.Windows.Forms.CheckBox Marking_checkBox;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.CheckBox Spectr_drowing_checkBox;
        private System.Windows.Forms.TextBox Source_part_in_picture_textBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton Picture_height_from_sourcse_radioButton;
        private System.Windows.Forms.RadioButton Picture_height_from_signal_radioButton;
        private System.Windows.Forms.GroupBox Additional_groupBox;
        private System.Windows.Forms.Button Sigma_help_button;
        private System.Windows.Forms.CheckBox Velocity_by_break_frequency_checkBox;
        private System.Windows.Forms.CheckBox Break_frequency_checkBox;
        private System.Windows.Forms.Button Angle_size_and_turbulence_help_button;
        private System.Windows.Forms.Button Break_frequency_help_button;
        private System.Windows.Forms.Button Velocity_by_break_frequency_help_button;
        private System.Windows.Forms.CheckBox Velocity_from_theoretical_spectrum_checkBox;
        private System.Windows.Forms.CheckBox Break_freaquency_drowing_checkBox;
        private System.Windows.Forms.CheckBox Heliolatitude_of_aim_point_checkBox;
        private System.Windows.Forms.CheckBox Heliolatitude_of_source_checkBox;
        private System.Windows.Forms.CheckBox Marking_spectrum_fragment_checkBox;
        private System.Windows.Forms.RadioButton Scint_index_from_power_spectrum_in_picture_radioButton;
        private System.Windows.Forms.RadioButton Dates_from_file_radioButton;
        private System.Windows.Forms.CheckBox Theoretical_spectrum_to_file_checkBox;
        private System.Windows.Forms.GroupBox Spectrum_groupBox;
        private System.Windows.Forms.TextBox Hz_textBox;
        private System.Windows.Forms.CheckBox Spectrum_cut_checkBox;
        private System.Windows.Forms.Label Spectrum_point_quantity_label;
        private System.Windows.Forms.Button Spectrum_cat_help_button;
        private System.Windows.Forms.Button Spectrum_point_quantity_help_button;
        /// <summary>
        /// The spectrum point count is a string. Converting it to an integer fails on empty or
        /// non-numeric text, so readers have to choose a fallback.
        /// </summary>
        private System.Windows.Forms.TextBox Spectrum_point_quantity_textBox;
        private System.Windows.Forms.Button Data_type_help_button;
        private System.Windows.Forms.RadioButton Long_data_radioButton;
        private System.Windows.Forms.GroupBox Add_beam_groupBox;
        private System.Windows.Forms.RadioButton Always_add_beam_cutting_radioButton;
        private System.Windows.Forms.RadioButton Never_add_beam_cutting_radioButton;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// The add-beam distance is free text. It is only meaningful for the radio button choosing
        /// cutting by distance, but the box does not disable itself when another choice is checked.
        /// </summary>
        private System.Windows.Forms.TextBox Add_beam_distance_textBox;
        private System.Windows.Forms.RadioButton By_distance_add_beam_cutting_radioButton;
        private System.Windows.Forms.TabPage Calibration_tabPage;
        private System.Windows.Forms.GroupBox Calibration_groupBox;
        private System.Windows.Forms.RadioButton Calibration_no_radioButton;
        private System.Windows.Forms.RadioButton Calibration_yes_radioButton;
        private System.Windows.Forms.GroupBox Calibration_rectangles_groupBox;
        private System.Windows.Forms.RadioButton Standart_rectangle_radioButton;
        private System.Windows.Forms.GroupBox Calibration_method_groupBox;
        private System.Windows.Forms.CheckBox Calibration_by_rectancle_checkBox;
        private System.Windows.Forms.RadioButton Rectangle_by_file_radioButton;
        private System.Windows.Forms.CheckBox Calibration_by_sources_checkBox;
        private System.Windows.Forms.CheckBox Rectangle_drowing_checkBox;
        private System.Windows.Forms.GroupBox Rectangle_search_groupBox;
        private System.Windows.Forms.RadioButton All_rectangle_radioButton;
        private System.Windows.Forms.RadioButton Only_not_standart_rectangle_radioButton;
        private System.Windows.Forms.RadioButton None_rectangle_search_radioButton;
        private System.Windows.Forms.GroupBox Source_calibration_groupBox;
        private System.Windows.Forms.CheckBox Calibration_list_reading_checkBox;
        private System.Windows.Forms.CheckBox Calibration_source_info_checkBox;
        private System.Windows.Forms.CheckBox Calibration_source_drowing_checkBox;
        private System.Windows.Forms.CheckBox Calibration_sources_print_checkBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Control fields are null until InitializeComponent assigns them. Any statement that
        /// touches a control must come after the call below, or it would throw
        /// NullReferenceException.
        /// </summary>
        public Form1()
        {
            // Kept as the first statement so that every control field exists before any other code
            // in the constructor could use it.
            InitializeComponent();
        }
    }
}
