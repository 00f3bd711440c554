using System;
using System.Collections.Generic;
using System.Linq;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        #region Описание классов работы с протокольными файлами - путь вида collection/catalogue/day

        public partial class Source
        {
            #region Описание структуры тела одиночного источника - Source_workpiece
            
            /// <summary>
            /// Структура, хранящая тело одиночного источника данных
            /// </summary>
            internal partial struct Source_workpiece
            {
                /// <summary>
                /// Вывод значения альфа-дельта, которое будет записано в созданных файлах
                /// </summary>
                internal string Coordinates_for_print
                {
                    get
                    {
                        // Each of the six components is rounded separately and printed with at
                        // least two digits, so a 59.6 second value prints as 60 and is not carried
                        // into the minutes. Math.Round uses banker's rounding by default, so 2.5
                        // becomes 2. A negative degree value prints with its minus sign, for
                        // example "-05".
                        return ((int)Math.Round(a_h)).ToString("d2") + " " + ((int)Math.Round(a_m)).ToString("d2") + " " + ((int)Math.Round(a_s)).ToString("d2") + "    " + ((int)Math.Round(d_degree)).ToString("d2") + " " + ((int)Math.Round(d_m)).ToString("d2") + " " + ((int)Math.Round(d_s)).ToString("d2");
                    }
                }
                /// <summary>
                /// Вывод строки, которая будет записана как подпись под графиками в созданных файлах
                /// </summary>
                internal string Inscription
                {
                    get
                    {
                        string a = name + "   " + Coordinates_for_print;
                        // Flux is appended only when it is positive. The constructor sets it to 0,
                        // so a workpiece with no flux assigned has no flux in its inscription.
                        if (flux > 0)
                            a += "   " + flux;
                        return a;
                    }
                }

                /// <summary>
                /// Имя источника
                /// </summary>
                internal string Name { get { return name; } }
                /// <summary>
                ///  Альфа часов из каталога, приведенная на начало наблюдений
                /// </summary>
                internal double A_h { get { return a_h; } }
                /// <summary>
                ///  Альфа минуты из каталога, приведенная на начало наблюдений
                /// </summary>
                internal double A_m { get { return a_m; } }
                /// <summary>
                ///  Альфа секунды из каталога, приведенная на начало наблюдений
                /// </summary>
                internal double A_s { get { return a_s; } }
                /// <summary>
                ///  Дельта градусы из каталога, приведенная на начало наблюдений
                /// </summary>
                internal double D_degrees { get { return d_degree; } }
                /// <summary>
                ///  Дельта минуты из каталога, приведенная на начало наблюдений
                /// </summary>
                internal double D_min { get { return d_m; } }
                /// <summary>
                ///  Дельта секунды из каталога, приведенная на начало наблюдений
                /// </summary>
                internal double D_s { get { return d_s; } }
                /// <summary>
                /// Получилось ли инициализировать созданный объект данного класса или структуры, т.е. правильно ли заданы аргументы и внутренние переменные метода конструктора
                /// </summary>
                internal bool Workpiece_is_sucesfully_maked { get { return workpiece_is_sucesfully_maked; } }

                #region Конструкторы                

                /// <summary>
                /// Конструктор, создающий объекта этого класса без инициализации координат - поля альфа-дельта при этом равны 0
                /// </summary>
                /// <param name="name_in">Имя источника</param>
                /// <param name="culmination_point_in">Порядковый номер кульминации в файле с данными наблюдений</param>
                /// <param name="registrator_number_in">Номер регистратора</param>
                /// <param name="modul_number_in">Номер модуля</param>
                /// <param name="general_beam_number_in">Номер луча, по которому будет проходить основной набор полос из таблиц БСА-3 (первый луч - 101, второй - 102)</param>
                /// <param name="first_band_number_general_beam_in">Номер первой полосы из таблиц БСА-3 у основного луча</param>
                /// <param name="last_band_number_general_beam_in">Номер последней полосы из таблиц БСА-3 у основного луча</param>
                /// <param name="add_beam_number_in">Номер луча, по которому будет проходить дополнительный набор полос из таблиц БСА-3 (первый луч - 101, второй - 102)</param>
                /// <param name="first_band_number_add_beam_in">Номер первой полосы из таблиц БСА-3 у дополнительного луча</param>
                /// <param name="last_band_number_add_beam_in">Номер последней полосы из таблиц БСА-3 у дополнительного луча</param>
                internal Source_workpiece(string name_in, int culmination_point_in, int registrator_number_in, int modul_number_in, int general_beam_number_in, int first_band_number_general_beam_in, int last_band_number_general_beam_in, int? add_beam_number_in, int? first_band_number_add_beam_in, int? last_band_number_add_beam_in)
                {
                    mistake_information = "";
                    workpiece_is_sucesfully_maked = true;

                    name = name_in;
                    // A struct constructor must assign every field before it returns. All fields
                    // are therefore reset here, before any check, so an early return leaves them
                    // at zero or null and never unassigned.
                    a_h = a_m = a_s = d_degree = d_m = d_s = 0;

                    culmination_point = registrator_number = modul_number = general_beam_number = first_band_number_general_beam = last_band_number_general_beam = 0;
                    add_beam_number = first_band_number_add_beam = last_band_number_add_beam = null;
                    flux = 0;

                    // The checks run in a fixed order and stop at the first error. Fields after
                    // the failing one keep their zero or null defaults, and mistake_information
                    // names only that first error.
                    if (culmination_point_in <= 0)
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера точки кульминации передано число " + culmination_point_in + ". Значение должно быть положительным.";
                        return;
                    }
                    culmination_point = culmination_point_in;
                    // For the RK16 data type, registrator and module numbers are not required to
                    // be positive. Zero or negative values are then stored as they are.
                    if ((Form1.BSA_parameters.choosed_data_type != BSA_parameters.Date_type.RK16) && (registrator_number_in <= 0))
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера регистратора передано число " + registrator_number_in + ". Значение должно быть положительным.";
                        return;
                    }
                    registrator_number = registrator_number_in;
                    if ((Form1.BSA_parameters.choosed_data_type != BSA_parameters.Date_type.RK16) && (modul_number_in <= 0))
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера модуля передано число " + modul_number_in + ". Значение должно быть положительным.";
                        return;
                    }
                    modul_number = modul_number_in;
                    if (general_beam_number_in <= 0)
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера основного луча передано число " + general_beam_number_in + ". Значение должно быть положительным.";
                        return;
                    }
                    general_beam_number = general_beam_number_in;
                    if (first_band_number_general_beam_in <= 0)
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера первой полосы основного луча передано число " + first_band_number_general_beam_in + ". Значение должно быть положительным.";
                        return;
                    }
                    // Band numbers may go up to band_quantity_in_one_beam + 1, one above the band
                    // count. For example, with 48 bands per beam the largest accepted number is
                    // 49.
                    if (first_band_number_general_beam_in > Form1.BSA_parameters.band_quantity_in_one_beam + 1)
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера первой полосы основного луча передано число " + first_band_number_general_beam_in + ". Значение не должно быть больше " + (Form1.BSA_parameters.band_quantity_in_one_beam + 1);
                        return;
                    }
                    first_band_number_general_beam = first_band_number_general_beam_in;
                    if (last_band_number_general_beam_in <= 0)
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера последней полосы основного луча передано число " + last_band_number_general_beam_in + ". Значение должно быть положительным.";
                        return;
                    }
                    if (last_band_number_general_beam_in > Form1.BSA_parameters.band_quantity_in_one_beam + 1)
                    {
                        workpiece_is_sucesfully_maked = false;
                        mistake_information = "В качестве номера последней полосы основного луча передано число " + last_band_number_general_beam_in + ". Значение не должно быть больше " + (Form1.BSA_parameters.band_quantity_in_one_beam + 1);
                        return;
                    }
                    last_band_number_general_beam = last_band_number_general_beam_in;
                    // A reversed range is swapped instead of rejected, so after construction
                    // first_band_number_general_beam <= last_band_number_general_beam always
                    // holds.
                    if (first_band_number_general_beam > last_band_number_general_beam)
                    {
                        int temp = first_band_number_general_beam;
                        first_band_number_general_beam = last_band_number_general_beam;
                        last_band_number_general_beam = temp;
                    }
                    // A null additional beam means there is no additional band set. Validation is
                    // skipped and the null is stored.
                    if (add_beam_number_in != null)
                    {
                        if (add_beam_number_in <= 0)
                        {
                            workpiece_is_sucesfully_maked = false;
                            mistake_information = "В качестве номера дополнительного луча передано число " + add_beam_number_in + ". Значение должно быть положительным.";
                            return;
                        }
                    }
                    // This is assigned even when null, so a missing additional beam stays null
                    // rather than 0.
                    add_beam_number = add_beam_number_in;

                    if (first_band_number_add_beam_in != null)
                    {
                        if (first_band_number_add_beam_in <= 0)
                        {
                            workpiece_is_sucesfully_maked = false;
                            mistake_information = "В качестве номера первой полосы дополнительного луча передано число " + first_band_number_add_beam_in + ". Значение должно быть положительным.";
                            return;
                        }
                        if (first_band_number_add_beam_in > Form1.BSA_parameters.band_quantity_in_one_beam + 1)
                        {
                            workpiece_is_sucesfully_maked = false;
                            mistake_information = "В качестве номера первой полосы дополнительного луча передано число " + first_band_number_add_beam_in + ". Значение не должно быть больше " + (Form1.BSA_parameters.band_quantity_in_one_beam + 1);
                            return;
                        }
                    }
                    first_band_number_add_beam = first_band_number_add_beam_in;

                    if (last_band_number_add_beam_in != null)
                    {
                        if (last_band_number_add_beam_in <= 0)
                        {
                            workpiece_is_sucesfully_maked = false;
                            mistake_information = "В качестве номера последней полосы дополнительного луча передано число " + last_band_number_add_beam_in + ". Значение должно быть положительным.";
                            return;
                        }
                        if (last_band_number_add_beam_in > Form1.BSA_parameters.band_quantity_in_one_beam + 1)
                        {
                            workpiece_is_sucesfully_maked = false;
                            mistake_information = "В качестве номера последней полосы дополнительного луча передано число " + last_band_number_add_beam_in + ". Значение не должно быть больше " + (Form1.BSA_parameters.band_quantity_in_one_beam + 1);
                            return;
                        }
                    }
                    last_band_number_add_beam = last_band_number_add_beam_in;
                    // A lifted comparison with a null operand is false, so no swap happens when
                    // either additional band number is null. A range given the wrong way round
                    // with only one end set stays as it is.
                    if (first_band_number_add_beam > last_band_number_add_beam)
                    {
                        int? temp = first_band_number_add_beam;
                        first_band_number_add_beam = last_band_number_add_beam;
                        last_band_number_add_beam = temp;
                    }
                }

                #endregion
            }

            #endregion

            #region Описание структуры прямоугольника времени для N-S и E-W потоков - Rectangle_workpiece

            /// <summary>
            /// Структура, хранящая информацию о прямоугольнике времени
            /// </summary>
            internal struct Rectangle_workpiece
            {
                /// <summary>
                /// Полный путь к файлу
                /// </summary>
                internal readonly string way_to_file;
                /// <summary>
                /// Имя файла с расширением
                /// </summary>
                internal readonly string file_name;
                /// <summary>
                /// Номер центральной точки прямоугольника в файле
                /// </summary>
                internal readonly int center_point_in_file;
                /// <summary>
                /// Номер часа из имени файла (по нему определяется дата начала наблюдений в файле)
                /// </summary>
                internal readonly int hour_from_file_name;
                /// <summary>
                /// Момент центра прямоугольника данных в МСК
                /// </summary>
                internal readonly DateTime rectangle_center_datetime_msk;

                /// <summary>
                /// Сравнивает по номеру центральной точки и пути к файлу
                /// </summary>
                /// <param name="first">Первый прямоугольник для сравнения</param>
                /// <param name="second">Второй прямоугольник для сравнения</param>
                /// <returns></returns>
                public static bool operator ==(Rectangle_workpiece first, Rectangle_workpiece second)
                {
                    // Equality looks only at the center point and the file path. The file name,
                    // hour and center time are ignored. Two rectangles from the hour-only
                    // constructor have empty paths, so they compare equal whenever their center
                    // points match, even if their hours differ.
                    if ((first.center_point_in_file == second.center_point_in_file) && (first.way_to_file == second.way_to_file))
                        return true;
                    else
                        return false;
                }
                /// <summary>
                /// Сравнивает по номеру центральной точки и пути к файлу
                /// </summary>
                /// <param name="first">Первый прямоугольник для сравнения</param>
                /// <param name="second">Второй прямоугольник для сравнения</param>
                /// <returns></returns>
                public static bool operator !=(Rectangle_workpiece first, Rectangle_workpiece second)
                {
                    // This must stay the exact negation of operator ==, using the same two fields.
                    if ((first.center_point_in_file == second.center_point_in_file) && (first.way_to_file == second.way_to_file))
                        return false;
                    else
                        return true;
                }

                /// <summary>
                /// Конструктор, создающий экземпляр класса по полному пути к файлу и номеру центральной точки прямоугольника в этом файле
                /// </summary>
                /// <param name="way_to_file_in">Полный путь к файлу</param>
                /// <param name="center_point_in_file_in">Номер центральной точки прямоугольника в этом файле</param>
                /// <param name="input_is_correct">Возвращает входные данные корректными или некорректными</param>
                /// <param name="mistake_information">Описание ошибки, если входные данные были некорректными</param>
                internal Rectangle_workpiece(string way_to_file_in, int center_point_in_file_in, out bool input_is_correct, out string mistake_information)
                {
                    // All readonly fields are assigned first, so every early return below leaves a
                    // fully initialised struct with empty or zero values and input_is_correct set
                    // to false.
                    way_to_file = "";
                    file_name = "";
                    center_point_in_file = 0;
                    rectangle_center_datetime_msk = new DateTime();
                    hour_from_file_name = 0;

                    input_is_correct = true;
                    mistake_information = "";

                    // The path format is checked before a Current_hour is built from it, so only
                    // paths in a recognised observation file-name format reach the Current_hour
                    // constructor.
                    Form1.Current_hour.File_name_type file_name_type = Current_hour.Format_identifity(way_to_file_in);
                    if (file_name_type == Current_hour.File_name_type.none)
                    {
                        input_is_correct = false;
                        mistake_information = "Строка '" + way_to_file_in + "' не яляется путем к файлу наблюдений ни в одном из стандартных форматов имен для таких файлов.";
                        return;
                    }
                    way_to_file = way_to_file_in;

                    // Point numbers start at 1. Zero and negative centers are rejected.
                    if (center_point_in_file_in <= 0)
                    {
                        input_is_correct = false;
                        mistake_information = "В качестве центра ступеньки в файле получено значение " + center_point_in_file_in + ". Значение должно быть положительным.";
                        return;
                    }
                    center_point_in_file = center_point_in_file_in;

                    Current_hour current_hour = new Current_hour(way_to_file);
                    file_name = current_hour.name;
                    // The stored hour comes from the file start moved forward by one hour, and it
                    // wraps at midnight. For example, a file beginning at 23:xx gives
                    // hour_from_file_name = 0.
                    DateTime begin = current_hour.begin_of_observation_DateTime.AddHours(1);
                    hour_from_file_name = begin.Hour;

                    double dt = current_hour.sec_in_one_point;
                    // The center must lie inside the recorded length. With dt = 0.1 s and
                    // real_lenght_sec = 3600, the largest accepted center point is 36000. The
                    // equality case passes.
                    if (center_point_in_file_in * dt > current_hour.real_lenght_sec)
                    {
                        input_is_correct = false;
                        mistake_information = "В качестве центра ступеньки в файле получено значение " + center_point_in_file_in + ", в то время как в файле всего " + current_hour.real_lenght_sec + " секунд, т.е. " + (current_hour.real_lenght_sec / dt) + " точек.";
                        return;
                    }
                    // The center time is measured from the file start itself, not from the start
                    // plus one hour used for hour_from_file_name. For example, point 600 at dt =
                    // 0.1 s lies 60 s after the start.
                    rectangle_center_datetime_msk = current_hour.begin_of_observation_DateTime.AddSeconds(center_point_in_file * dt);
                }
                /// <summary>
                /// Конструктор, создающий экземпляр класса без указания пути к файлу и имени файла, только для построения ступенек в графике СМП по пути E-W (на широте КСА-1)
                /// </summary>
                /// <param name="hour_from_file_name_in">Номер часа из имени файла (по нему определяется дата начала наблюдений в файле)</param>
                /// <param name="center_point_in_file_in">Номер центральной точки прямоугольника в этом файле</param>
                /// <param name="input_is_correct">Возвращает входные данные корректными или некорректными</param>
                /// <param name="mistake_information">Описание ошибки, если входные данные были некорректными</param>
                internal Rectangle_workpiece(int hour_from_file_name_in, int center_point_in_file_in, out bool input_is_correct, out string mistake_information)
                {
                    // This constructor never sets a path, file name or center time. way_to_file
                    // stays empty and rectangle_center_datetime_msk keeps the default DateTime.
                    way_to_file = "";
                    file_name = "";
                    center_point_in_file = 0;
                    hour_from_file_name = 0;
                    rectangle_center_datetime_msk = new DateTime();

                    input_is_correct = true;
                    mistake_information = "";

                    // The hour must be between 0 and 23 inclusive. The center point is not checked
                    // against any file length here, because no file is given.
                    if ((hour_from_file_name_in < 0) || (hour_from_file_name_in > 23))
                    {
                        input_is_correct = false;
                        mistake_information = "В качестве номера часа передано число " + hour_from_file_name_in + ". Номер часа может принимать значения от 0 до 23.";
                        return;
                    }
                    hour_from_file_name = hour_from_file_name_in;

                    if (center_point_in_file_in <= 0)
                    {
                        input_is_correct = false;
                        mistake_information = "В качестве центра ступеньки в файле получено значение " + center_point_in_file_in + ". Значение должно быть положительным.";
                        return;
                    }
                    center_point_in_file = center_point_in_file_in;
                }
            }

            #endregion

            #region Описание перечислений
            internal enum Svertka_regime { initial_signal, scintillations, none }

            internal enum Coordinates_from_catalogue_or_observation { from_catalogue, from_observation, none }

            public enum General_or_add_band_set { general_band_set, add_band_set }

            #endregion
        }

        #endregion
    }
}
