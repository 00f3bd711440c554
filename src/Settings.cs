using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    /// <summary>
    /// Delegate taking no arguments and returning nothing.
    /// </summary>
    public delegate void Del();

    /// <summary>
    /// Program-wide settings held in static fields. The settings file stores one setting per line
    /// as the name, a tab, then the value.
    /// </summary>
    public static class Settings
    {
        //Класс, осуществляющий функцию настроек для программы
        //Настройки можно изменить самостоятельно, в файле settings, лежащем в каталоге с программой

        internal static Boolean directory_per_month = true;
        /// <summary>
        /// Both paths come from the current directory at the time of first use of this class, which
        /// need not be the executable's folder.
        /// </summary>
        internal static string way_to_exe_file_directory = Directory.GetCurrentDirectory();
        internal static string settings_file_name = Directory.GetCurrentDirectory() + "\\settings";
        /// <summary>
        /// Path template for the data files. The parts marked with * appear to be filled in later
        /// with date and device values.
        /// </summary>
        internal static string standart_way = "E:\\data\\*year \\*month _*year \\BSA*registrator";
        internal static string initial_directory_for_data_file_open_file_dialog = "";
        internal static string[] way_to_initial_file_mass = null;
        internal static string way_to_result_directory = "";
        internal static string way_to_theoretical_spectra_directory = "";
        internal static string way_to_optimal_theoretical_spectr_file = "";
        internal static string way_to_curved_theoretical_spectr_file = "";
        internal static DateTime first_observation_date = new DateTime();
        internal static DateTime last_observation_date = new DateTime();
        internal static bool calubration_list_has_read_already = false;
        internal static int svertka_regime_index = 0;
        /// <summary>
        /// These values choose when beam cutting is added. by_distance works together with
        /// min_distanse_to_add_beam_sec.
        /// </summary>
        internal enum Add_beam_cutting_regimes { always, never, by_distance }
        internal static Add_beam_cutting_regimes add_beam_cutting_regime = Add_beam_cutting_regimes.never;
        internal static double min_distanse_to_add_beam_sec = 600;
        internal static bool median_filter_is_needed = false;
        internal enum Band_choice_regime { all, number, by_file }
        //Для условия гибкости программы записал все словесно: программа может осуществлять вычисления по 1) всем диапазонам группы 2) одному-единственному 3) отдельному перечню диапазонов
        internal static Band_choice_regime band_choice_regime = Band_choice_regime.all;
        internal static int chosen_band_number;
        internal static int Band_number_ListBox_SelectedIndex = -1;
        internal static int? point_quantity_in_power_spectrum = null;
        internal static double? Hz_in_power_spectrum = null;
        internal static double? interval_for_averaging_in_picture_sec = null;
        internal static bool standart_way_is_used = false;
        internal static bool general_form_is_loaded = false;
        //Настройка ниже нужна для корректного отображения координаты у графика
        internal static int coordinate_year;

        internal static int band_number;
        internal static int? manual_left_zero_number = null;
        internal static int? manual_right_zero_number = null;
        internal static int? manual_center_number = null;
        internal static int? manual_source_lenght_point = null;

        /// <summary>
        /// Replaces the value on the first line that begins with setting_name as a whole word, so a
        /// name does not match inside another name or a value. If the settings file cannot be read,
        /// nothing is written.
        /// </summary>
        internal static void Setting_change(string setting_name, string new_setting_value)
        {
            string[] settings_file;
            bool complited;
            string mistake_information;
            Servis.Reading_of_files(settings_file_name, out settings_file, out complited, out mistake_information);
            if (!complited) { return; }
            bool match = false;
            Regex regex = new Regex("^" + setting_name + @"\b");
            for (int ins = 0; ins < settings_file.Length; ins++)
            {
                if (regex.IsMatch(settings_file[ins]))
                {
                    settings_file[ins] = setting_name + "\t" + new_setting_value;
                    match = true;
                    break;
                }
            }
            // The whole file is rewritten from the lines held in memory.
            File.Delete(settings_file_name);
            StreamWriter sw = new StreamWriter(settings_file_name);
            foreach (string ts in settings_file)
            {
                sw.WriteLine(ts);
            }
            if (!match)
            {
                // A setting not found is appended with a tab as the separator.
                sw.WriteLine(setting_name + "\t" + new_setting_value);
            }
            sw.Close();
        }

        /// <summary>
        /// Batch version of the method above. Each row holds a name at index 0 and a value at index
        /// 1. Names found are replaced in place, and the rest are appended with a tab, in the order
        /// given.
        /// </summary>
        internal static void Setting_change(string[,] setting_names_and_values)
        {
            string[] settings_file;
            bool complited;
            string mistake_information;
            List<string> new_lines_in_settings_file = new List<string>();
            Servis.Reading_of_files(settings_file_name, out settings_file, out complited, out mistake_information);
            if (!complited) { return; }
            for (int ins = 0; ins < setting_names_and_values.GetLength(0); ins++)
            {
                //ins - порядковый номер читаемого в методе параметра

                bool param_exists = false; //==true, если параметр будет найден впоследствие
                string param_name = setting_names_and_values[ins, 0]; //имя параметра, которое будет найдено или присоединено
                string param_new_value = setting_names_and_values[ins, 1]; //значение параметра, которое будет присоединено в случае невхождения в подготовленный файл и/или изменено в локальном файле
                // The name again matches only at the start of a line as a whole word, and only its
                // first matching line is changed.
                Regex regex = new Regex("^" + param_name + @"\b");
                //Процесс поиска
                for (int index = 0; index < settings_file.Length; index++)
                {
                    if (regex.IsMatch(settings_file[index]))
                    {
                        //Если искомое имя параметра найдено, строка с ним заменяется новым значением
                        settings_file[index] = param_name + "\t" + param_new_value;
                        param_exists = true;
                        break;
                    }
                }
                if (!param_exists)
                {
                    //Если параметр в файле не найден, он дописывается в конец файла
                    new_lines_in_settings_file.Add(param_name + "\t" + param_new_value);
                }
            }
            // The file is deleted and rewritten once, after all the changes are applied in memory.
            File.Delete(settings_file_name);
            StreamWriter sw = new StreamWriter(settings_file_name);
            foreach (string ts in settings_file)
            {
                sw.WriteLine(ts);
            }
            foreach (string ts in new_lines_in_settings_file)
            {
                sw.WriteLine(ts);
            }
            sw.Close();
        }
    }
}
