/*
 * Loads a year of daily Sun right ascension and declination from text tables, then draws a JPEG
 * sky chart for each observation day found under a fixed velocities folder. Each chart shows the
 * Sun's disk, the Sun's yearly path and red dots for listed radio sources. Map_draw drives the
 * run: it walks month and day folders, reads a sources_mm_yyyy list and a per-day list of source
 * names, and builds a Sun_djuring_year. It then calls DrawSun, which also yields the chart's
 * centre right ascension, blanks the strip below the frame, calls DrawAxis, and calls DrawSources
 * for each source within 80 degrees of the Sun. All three drawing helpers share one mapping: a 50
 * px margin, X_Screen pixels for alphaSize hours, Y_Screen pixels for deltaSize degrees, and
 * declination zero at 50 + Y_Screen·deltaMax/deltaSize. Problems are gathered as messages and
 * written to log.txt at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Schema;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Two modes, velocity and pictures; velocity has the value 0, so it is the default of an
        /// unset Regime.
        /// </summary>
        internal enum Regime
        {
            velocity,
            pictures
        };
        /// <summary>
        /// Plain mutable record of one source's three indices for the previous day; a default
        /// instance has a null name and all three indices at zero.
        /// </summary>
        internal struct Scint_indexes_of_given_source_for_given_day
        {
            internal string source_name;
            internal double classic_scint_index_yesterday;
            internal double scint_index_from_partial_fragment_yesterday;
            internal double scint_index_from_power_spectrum_yesterday;
        }
        /// <summary>
        /// Immutable name and text pair that can be set only through the constructor; a default
        /// instance holds two nulls.
        /// </summary>
        internal struct Source_characteristics
        {
            internal readonly string name;
            internal readonly string characteristics;
            internal Source_characteristics(string name_in, string characteristics_in)
            {
                name = name_in;
                characteristics = characteristics_in;
            }
        }
        internal partial class Sun_djuring_year
        {
            /// <summary>
            /// Fills Solar_coordinates_in_this_day_collection from every .txt file in files, one
            /// entry per readable table line. completed turns false only when no file name gives a
            /// month, or when no line anywhere can be read. there_are_problems and log also report
            /// single bad files that did not stop the load.
            /// </summary>
            internal Sun_djuring_year
                (FileInfo[] files, out bool completed, out bool there_are_problems, out List<string> log)
            {
                completed = true;
                there_are_problems = false;
                log = new List<string>();
                Solar_coordinates_in_this_day_collection = new List<Solar_coordinates_in_this_day>();
                
                bool one_at_least_was_finded = false;

                foreach(FileInfo file in files)
                {
                    // The comparison is case-sensitive, so a file ending in .TXT is passed over as
                    // well.
                    if(file.Extension != ".txt")
                    { continue; }

                    bool one_is_interpreted_at_least = false;
                    string fileName = file.Name;
                    // Sun_01_2011.txt splits into Sun, 01, 2011 and txt, so subStrings[1] is 01
                    // and gives month 1. A name with fewer than two parts throws inside the try
                    // below and lands in the same catch.
                    string[] subStrings = fileName.Split(new char[] { ' ', '_', '.' },
                    StringSplitOptions.RemoveEmptyEntries);
                    int monthNumber = 0;
                    int dayNumber = 0;

                    try { monthNumber = int.Parse(subStrings[1]); }
                    catch
                    {
                        there_are_problems = true;
                        log.Add("имя файла " + fileName + " невозможно интерпретировать как содержащее номер месяца. Существенно, чтобы первым символом после подчеркивания или пробела шел номер месяца. Поддерживаются, например, имена вида Sun_01_2011.txt");
                        continue;
                    }
                    // This flag is set once the name gives a month, before the file is read, so an
                    // unreadable file still counts as found.
                    one_at_least_was_finded = true;

                    string[] dataStrings; bool sucessfull; string reading_error;
                    Servis.Reading_of_files(file.FullName, out dataStrings, out sucessfull, out reading_error);
                    if (sucessfull == false)
                    {
                        there_are_problems = true;
                        log.Add("При считывании файла " + fileName + " произошла ошибка:");
                        log.Add(reading_error);
                        continue;
                    }
                    foreach (string dataString in dataStrings)
                    {
                        double Sun_alpha_hours = 0;
                        double d_deg = 0; double d_min = 0;
                        double d_sec = 0;
                        double Sun_delta_degrees;
                        DateTime date;

                        // Expected columns: day, month, a third field that is not read, RA hours,
                        // minutes and seconds, and declination degrees, minutes and seconds. The
                        // month taken from the line replaces the one from the file name. A line
                        // that is too short or holds a non-number throws and is skipped by the
                        // catch.
                        subStrings = dataString.Split(new char[] { ' ', '\t' },
                            StringSplitOptions.RemoveEmptyEntries);

                        try
                        {
                            dayNumber = int.Parse(subStrings[0]);
                            monthNumber = int.Parse(subStrings[1]);
                            // For example, 14 30 36 gives 14 + 30/60 + 36/3600 = 14.51 hours.
                            Sun_alpha_hours = double.Parse(subStrings[3]) + double.Parse(subStrings[4]) / 60
                                + double.Parse(subStrings[5]) / 3600;
                            d_deg = double.Parse(subStrings[6]);
                            d_min = double.Parse(subStrings[7]);
                            d_sec = double.Parse(subStrings[8]);
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        // The magnitude is built from absolute parts, and the sign comes from
                        // whichever part is negative. The minus of the degrees is read from the
                        // text, which keeps a declination like -0 30 00 at -0.5 instead of +0.5,
                        // since -0 parses to a zero that is not below 0.
                        Sun_delta_degrees = Math.Abs(d_deg) + Math.Abs(d_min) / 60 + Math.Abs(d_sec) / 3600;
                        if (subStrings[6].StartsWith("-") || d_min < 0 || d_sec < 0) { Sun_delta_degrees = -Sun_delta_degrees; }

                        // 2000 is a leap year, so a 29 February row can still be built; the stored
                        // year does not come from the data.
                        date = new DateTime(2000, monthNumber, dayNumber);
                        
                        if (sucessfull == false)
                        { continue; }
                        Solar_coordinates_in_this_day solar_coordinate_in_this_day
                            = new Solar_coordinates_in_this_day
                            (
                            date,
                            Sun_alpha_hours,
                            Sun_delta_degrees
                            );
                        this.Solar_coordinates_in_this_day_collection.Add(solar_coordinate_in_this_day);

                        one_is_interpreted_at_least = true;
                    }

                    // This is reported per file, and loading goes on with the next file.
                    if(one_is_interpreted_at_least == false)
                    {
                        there_are_problems = true;
                        log.Add("В файле " + fileName + " не найдено ни одной строки, которую можно интерпретировать как дату и координаты Солнца");
                    }
                }

                // Only the first failure is reported: the whole-array message appears only when at
                // least one name was read as a month.
                if(one_at_least_was_finded == false)
                {
                    completed = false;
                    there_are_problems = true;
                    log.Add("Не найдено ни одного файла Sun");
                }
                else
                if (this.Solar_coordinates_in_this_day_collection.Count == 0)
                {
                    completed = false;
                    there_are_problems = true;
                    log.Add("Во всем массиве файлов не найдено ни одной строки, которую можно интерпретировать как дату и координаты Солнца");
                }
            }

            /// <summary>
            /// Finds the first stored day with the same month and day as date, ignoring its year
            /// and time. It returns right ascension in seconds of time and declination in
            /// arcseconds. If nothing matches, both stay null and day_is_finded stays false.
            /// </summary>
            internal void Solar_coordinates_from_date
              (DateTime date, out double? a_Sun_sec, out double? d_Sun_sec, out bool day_is_finded)
            {
                a_Sun_sec = null;
                d_Sun_sec = null;
                day_is_finded = false;
                foreach (Solar_coordinates_in_this_day solar_coordinate_in_this_day 
                    in this.Solar_coordinates_in_this_day_collection)
                {
                    if(solar_coordinate_in_this_day.date.Month == date.Month
                        && solar_coordinate_in_this_day.date.Day == date.Day)
                    {
                        // Hours times 3600 gives seconds of time, and degrees times 3600 gives
                        // arcseconds; 14.51 h becomes 52236 s.
                        a_Sun_sec = solar_coordinate_in_this_day.a_Sun_h*3600;
                        d_Sun_sec = solar_coordinate_in_this_day.d_Sun_g*3600;
                        day_is_finded = true;

                        break;
                    }
                }
            }
            
            /// <summary>
            /// One table row: date, right ascension in hours (a_Sun_h) and declination in signed
            /// degrees (d_Sun_g).
            /// </summary>
            internal class Solar_coordinates_in_this_day
            {
                internal readonly DateTime date;
                internal readonly double a_Sun_h;
                internal readonly double d_Sun_g;

                internal Solar_coordinates_in_this_day
                    (DateTime date_in, double a_Sun_in, double d_Sun_in)
                {
                    this.date = date_in;
                    this.a_Sun_h = a_Sun_in;
                    this.d_Sun_g = d_Sun_in;
                }
            }
        }
        /// <summary>
        /// Chart drawing on a Bitmap plus the types used to colour sources. The plot area starts at
        /// pixel 50 on both axes; right ascension grows to the right and declination grows upward.
        /// </summary>
        internal static class Maps
        {
            /// <summary>
            /// Draws the title, date, frame, declination-zero line, hour ticks and declination
            /// ticks. With Map_draw's values (X_Screen 2400, Y_Screen 800, alphaSize 16 h, delta
            /// -10 to 30 over 40°), the chart has 150 px per hour and 20 px per degree.
            /// </summary>
            private static void DrawAxis(Bitmap bmp, Graphics g, Font boldTimesFont, Pen p, int X_Screen, int Y_Screen,
        string ObservationDate, float AlphaCenter, double alphaSize, double deltaMin, double deltaMax, double deltaSize)
            {
                // A new black 2 px pen replaces the pen passed in, so the caller's pen colour and
                // width play no part here.
                p = new Pen(Color.Black);
                p.Width = 2;
                g.DrawString("RESULTS OF INTERPLANETERY SCINTILLATION OBSERVATIONS OF RADIO SOURCES", boldTimesFont, Brushes.Black, (float)150, (float)3);
                g.DrawString(ObservationDate, boldTimesFont, Brushes.Black, (float)(X_Screen - 500), (float)70);
                g.DrawRectangle(p, 50, 50, X_Screen, Y_Screen);
                // Declination zero lies deltaMax/deltaSize of the way down the frame: 50 +
                // 800·30/40 = 650.
                g.DrawLine(p, 50, 50 + (int)((double)(Y_Screen) *  deltaMax / deltaSize),
                    X_Screen + 50, 50 + (int)((double)(Y_Screen) * deltaMax / deltaSize));
                g.DrawString("alfa", boldTimesFont, Brushes.Black, (float)(X_Screen), (float)(Y_Screen + 50));
                g.DrawString("delta", boldTimesFont, Brushes.Black, (float)10, (float)3);
                int i; int j = 50 + (int)(Y_Screen * deltaMax / deltaSize); string s;
                // x is the hour at the left edge. The first tick sits on the next whole hour,
                // shifted right by its fraction of an hour. For AlphaCenter 2.5 and alphaSize 16,
                // x = -5.5, first_hour = -5 and first_tick_x = 50 + 0.5·150 = 125.
                int hour; int hour_width = (int)(X_Screen / alphaSize); double x = AlphaCenter - alphaSize / 2;
                double first_hour = Math.Ceiling(x); int first_tick_x = 50 + (int)((first_hour - x) * hour_width);
                // ceil(alphaSize) ticks are drawn; 16 ticks at 150 px starting from 125 end at x =
                // 2375, inside the right edge at 2450.
                for (int I = 0; I < (int)Math.Ceiling(alphaSize); I++)
                {
                    g.DrawLine(p, first_tick_x + I * hour_width, j + 7, first_tick_x + I * hour_width, j - 7);
                    hour = (int)first_hour + I;
                    // One add or subtract of 24 folds the labels into 0–23, so -5 is labelled 19.
                    // That is enough while the window lies within one day either side of zero.
                    if (hour < 0)
                    {
                        hour += 24;
                    }
                    if (hour >= 24)
                    {
                        hour -= 24;
                    }
                    s = hour.ToString();
                    g.DrawString(s, boldTimesFont, Brushes.Black, (float)(first_tick_x + I * hour_width), (float)(j + 7));
                }
                // i is whole pixels per degree (800/40 = 20). Ticks run every 10° from deltaMin:
                // -10 lands at 650 + 200 = 850 (the frame bottom) and 30 lands at 50 (the frame
                // top).
                i = (int)(Y_Screen / deltaSize);
                for (int I = (int)deltaMin; I <= (int)deltaMax; I += 10)
                {
                    s = I.ToString();
                    g.DrawLine(p, 43, j - i * I, 57, j - i * I);
                    g.DrawString(s, boldTimesFont, Brushes.Black, 15, j - i * I - 15);
                }
            }
            /// <summary>
            /// Finds the row whose DateTime equals date exactly and draws the Sun as an orange disk
            /// at the horizontal centre of the frame. That row's right ascension is returned as
            /// AlfaCenter, so the chart is centred on the Sun. It then draws the Sun's path from
            /// every stored row that falls in the window. If no row matches, the method reports
            /// this, leaves AlfaCenter at 0 and draws nothing.
            /// </summary>
            private static void DrawSun(Bitmap bmp, Graphics g, Font boldTimesFont, Pen p, int X_Screen, int Y_Screen,
        DateTime date, Sun_djuring_year Sun_collection, out float AlfaCenter,
        double alphaSize, double deltaMin, double deltaMax, double deltaSize,
        out bool input_is_correct, out string mistake_information)
            {

                input_is_correct = true;
                mistake_information = "";

                double a_Sun_h = 0; double d_Sun_g = 0;
                AlfaCenter = 0;
                double Y1;
                bool day_had_been_finded = false;

                foreach (Sun_djuring_year.Solar_coordinates_in_this_day solar_coordinate_in_this_day in Sun_collection.Solar_coordinates_in_this_day_collection)
                {
                    // DateTime equality also compares year and time of day, unlike
                    // Solar_coordinates_from_date, which matches only month and day.
                    if (solar_coordinate_in_this_day.date == date)
                    {
                        day_had_been_finded = true;
                        a_Sun_h = solar_coordinate_in_this_day.a_Sun_h;
                        d_Sun_g = solar_coordinate_in_this_day.d_Sun_g;
                        AlfaCenter = (float)(a_Sun_h);
                        // Same vertical mapping as DrawAxis: declination 10° gives 650 - 200 =
                        // 450.
                        int j = 50 + (int)(Y_Screen*deltaMax/deltaSize);
                        Y1 = j - (int)((d_Sun_g * Y_Screen / deltaSize));

                        // The 50 px disk is centred on X_Screen/2 + 50, the middle of the frame,
                        // which matches AlfaCenter being the window's centre.
                        g.FillEllipse(Brushes.Orange, (float)(X_Screen / 2 + 50 - 25), (float)Y1 - 25, (float)50, (float)50);
                        g.DrawString("Sun", boldTimesFont, Brushes.White, (float)(X_Screen / 2 + 100), (float)Y1);

                        break;
                    }
                }
                if (day_had_been_finded == false)
                {
                    input_is_correct = false;
                    mistake_information = "Координаты Солнца за " + date.ToString() + " не найдены";
                    return;
                }

                // A and B are the window's edges in hours and may lie below 0 or above 24. Each
                // row can be added up to three times, at its RA minus 24, as is, and plus 24, so
                // that points across the 0/24 h seam still land in the window.
                double A = a_Sun_h - alphaSize / 2; double B = a_Sun_h + alphaSize / 2;
                System.Collections.ArrayList sun_path_x = new System.Collections.ArrayList();
                System.Collections.ArrayList sun_path_y = new System.Collections.ArrayList();
                int j_2 = 50 + (int)(Y_Screen*deltaMax/deltaSize);
                foreach (Sun_djuring_year.Solar_coordinates_in_this_day solar_coordinate_in_this_day_local
                    in Sun_collection.Solar_coordinates_in_this_day_collection)
                {
                    // With the Sun at 2 h and 16 h wide, A = -6. A row at 23 h passes because 18
                    // <= 23, and is placed as -1 h: (23 + 6 - 24)·150 + 50 = 800.
                    if (A + 24 <= solar_coordinate_in_this_day_local.a_Sun_h)
                    {
                        sun_path_x.Add((int)((solar_coordinate_in_this_day_local.a_Sun_h - A - 24) * X_Screen / alphaSize + 50));
                        sun_path_y.Add((int)(j_2 - solar_coordinate_in_this_day_local.d_Sun_g*Y_Screen/deltaSize));
                    }
                    if (A <= solar_coordinate_in_this_day_local.a_Sun_h && solar_coordinate_in_this_day_local.a_Sun_h <= B)
                    {
                        sun_path_x.Add((int)((solar_coordinate_in_this_day_local.a_Sun_h - A) * X_Screen / alphaSize + 50));
                        sun_path_y.Add((int)(j_2 - solar_coordinate_in_this_day_local.d_Sun_g * Y_Screen / deltaSize));
                    }
                    // With the Sun at 22 h, B = 30. A row at 3 h passes because 3 <= 6, and is
                    // placed as 27 h: (3 - 14 + 24)·150 + 50 = 2000.
                    if (solar_coordinate_in_this_day_local.a_Sun_h <= B - 24)
                    {
                        sun_path_x.Add((int)((solar_coordinate_in_this_day_local.a_Sun_h - A + 24) * X_Screen / alphaSize + 50));
                        sun_path_y.Add((int)(j_2 - solar_coordinate_in_this_day_local.d_Sun_g * Y_Screen / deltaSize));
                    }
                }
                p = new Pen(Color.Orange);
                p.Width = 2;
                // The ArrayLists hold boxed ints, so each item is unboxed as int before it becomes
                // a float coordinate.
                PointF[] sun_path = new PointF[sun_path_x.Count];
                for (int I = 0; I < sun_path_x.Count; I++)
                {
                    sun_path[I].X = (int)sun_path_x[I];
                    sun_path[I].Y = (int)sun_path_y[I];
                }
                float W;
                // Bubble sort by X that swaps each point's Y along with its X. The rows come in
                // date order, and the wrapped copies break left-to-right order, so without this
                // sort the curve would double back across the chart.
                for (int i = 1; i < sun_path_x.Count; i++)
                    for (int I = 0; I < sun_path_x.Count - i; I++)
                        if (sun_path[I].X > sun_path[I + 1].X)
                        {
                            W = sun_path[I + 1].X;
                            sun_path[I + 1].X = sun_path[I].X;
                            sun_path[I].X = W;
                            W = sun_path[I + 1].Y;
                            sun_path[I + 1].Y = sun_path[I].Y;
                            sun_path[I].Y = W;
                        }
                // A cardinal spline is drawn through the sorted points; points outside the frame
                // are kept and fall on the margins or off the bitmap.
                g.DrawCurve(p, sun_path);
            }
            /// <summary>
            /// Places one source as a 12 px red dot. It turns the source's hours, minutes and
            /// seconds into seconds and passes them through Astrometry.Precess for the chart's
            /// year. It then maps the result onto the same window that DrawAxis labels. When the
            /// right ascension falls outside the window, log_string receives a message.
            /// </summary>
            private static void DrawSources(Bitmap bmp, Graphics g, Font boldTimesFont, int X_Screen, int Y_Screen, float AlphaCenter,
        Source.Source_workpiece sourse, DateTime date,
        double alphaSize, double deltaMin, double deltaMax, double deltaSize,
        out string log_string)
            {
                int? X = null;
                double delta_sec;
                double alpha_sec;
                int Y = 0;
                // Right ascension becomes seconds of time and declination becomes arcseconds, the
                // units Precess is given here.
                double alpha2000_sec = sourse.A_h * 3600 + sourse.A_m * 60 + sourse.A_s;
                double delta2000_sec = sourse.D_degrees * 3600 + sourse.D_min * 60 + sourse.D_s;
                Astrometry.Precess(alpha2000_sec, delta2000_sec, 1950, date.Year, out alpha_sec, out delta_sec, out _, out _);
                double alpha_h = alpha_sec / 3600;

                log_string = "";

                int hour_width = (int)(X_Screen / alphaSize);
                int j = 50 + (int)(Y_Screen * deltaMax / deltaSize);
                // Same vertical mapping as DrawSun and DrawAxis, after arcseconds are turned back
                // into degrees.
                Y = (int)(j - delta_sec / 3600 * Y_Screen / deltaSize);
                bool start_at_minus; bool end_at_24; double minus;
                start_at_minus = false;
                end_at_24 = false;
                // end_at_24 marks a window whose right edge passes 24 h, so small right ascensions
                // belong at its right side.
                if ((AlphaCenter + alphaSize / 2) > 24)
                {
                    end_at_24 = true;
                }
                double C = AlphaCenter - alphaSize / 2;
                minus = 0;
                // A window starting before 0 h is moved to start at C + 24, with minus holding how
                // far it reached below zero. For AlphaCenter 2 and alphaSize 16, C = -6 becomes 18
                // and minus = 6.
                if (C < 0)
                {
                    start_at_minus = true;
                    minus = Math.Abs(C);
                    C = C + 24;
                }
                // In that example, a source at 20 h gives X = (20 - 18)·150 = 300.
                if (alpha_h >= C)
                {
                    X = (int)((alpha_h - C) * hour_width);
                }
                if (alpha_h < C)
                {
                    // Still with C = 18, a source at 3 h gives X = (6 + 3)·150 = 1350, measured
                    // from the left edge at -6 h.
                    if (start_at_minus == true)
                    {
                        X = (int)((minus + alpha_h) * hour_width);
                    }
                    else
                    {
                        // For AlphaCenter 22, C = 14 and the edge passes 24; a source at 3 h gives
                        // (24 - 14 + 3)·150 = 1950.
                        if (end_at_24 == true)
                        {
                            X = (int)((24 - C + alpha_h) * hour_width);
                        }
                        else
                        {
                            log_string = "Прямое восхождение источника " + sourse.Name + " равное " + alpha_h.ToString("f3") +
                                "h меньше минимального для картинки " + C.ToString("f3") + " h";
                        }
                    }
                }
                if (X != null)
                {
                    // A source beyond the right edge, such as 12 h with C = 18 (X = 2700), only
                    // gets this message; X keeps its value and the dot is still handed to
                    // FillEllipse.
                    if (X > X_Screen)
                    {
                        log_string = "Прямое восхождение источника " + sourse.Name + " равное " + alpha_h.ToString("f3") +
                            "h больше максимального для картинки " + (C + alphaSize).ToString("f3") + " h";
                    }
                }
                int left_margin = 50;
                if (X != null)
                {
                    // The 50 px frame margin is added and the 12 px circle is centred on (X, Y).
                    X = left_margin + X;
                    g.FillEllipse(Brushes.Red, X.Value - 6, Y - 6, 12, 12);
                }
            }
            /// <summary>
            /// Walks month folders under C:\velocities and their day folders. For each day folder
            /// that has the Dst subfolder, it builds one chart and saves it there as a JPEG. A bad
            /// day name, a missing sources file, an unreadable sources file or an unusable Sun set
            /// sets stop, which ends both loops. Smaller problems only skip a source or a day.
            /// Every message is written to log.txt in the current directory, which is overwritten
            /// each run.
            /// </summary>
            internal static void Map_draw
                (out bool there_are_problems)
            {
                there_are_problems = false;
                List<string> mistakes = new List<string>();

                bool sucessfull; string error;

                // 288000 arcseconds / 3600 = 80 degrees, the limit named in the saved file name.
                double max_elongation_sec = 288000;
                string velocities_path = @"C:\velocities";

                // The Sun tables are read from a subfolder of the current working directory, not
                // of the program's folder.
                System.IO.DirectoryInfo sun_directory = new DirectoryInfo(Directory.GetCurrentDirectory() + @"\Sun 2011-2012");
                if(sun_directory.Exists == false)
                {
                    there_are_problems = true;
                    mistakes.Add(@"В текущей папке не найдена поддиректория Sun 2011-2012");
                }
                else
                {
                    FileInfo[] sun_files = sun_directory.GetFiles();
                    DirectoryInfo velocities_directory = new DirectoryInfo(velocities_path);
                    DirectoryInfo[] month_directories = velocities_directory.GetDirectories();
                    bool stop = false;
                    foreach (DirectoryInfo month_directory in month_directories)
                    {
                        DirectoryInfo[] day_directories = month_directory.GetDirectories();
                        foreach (DirectoryInfo day_directory in day_directories)
                        {
                            // Only day folders holding this subfolder are charted; the rest are
                            // skipped without a message.
                            string dst_directory_path = day_directory.FullName + @"\Кульминировавшие до падения Dst";
                            if (new DirectoryInfo(dst_directory_path).Exists == false)
                            {
                                continue;
                            }
                            // The month folder's file list is fetched again for every day folder.
                            FileInfo[] month_files = month_directory.GetFiles();
                            string sources_file_name = "";
                            string day_substring;
                            // The day is taken from the characters at positions 3 and 4 of the
                            // folder name, so a name with 07 there gives day 7.
                            day_substring = day_directory.Name.Substring(3, 2);
                            int dayNumber = 0; int monthNumber = 0; int yearNumber = 0;
                            try { dayNumber = int.Parse(day_substring); }
                            catch
                            {
                                there_are_problems = true;
                                mistakes.Add("Подстроку '" + day_substring + "', выделенную из имени '" + day_directory.Name
                                    + "', не удалось преобразовать в день");
                                stop = true;
                                // break leaves only the day loop; stop then makes the month loop
                                // end too.
                                break;
                            }
                            // The first .txt file whose name splits on '_' and '.' into sources,
                            // month and year sets the chart date. A name that splits that way but
                            // lacks numbers is cleared and the search goes on.
                            foreach (FileInfo month_file in month_files)
                            {
                                if (month_file.Extension != ".txt") { continue; }
                                char[] separators = { '_', '.' };
                                string[] name_parts = month_file.Name.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                                // A name like sources_mm_yyyy.txt gives the month and year for the
                                // chart date. A name without them is passed over.
                                if (name_parts[0] == "sources")
                                {
                                    sources_file_name = month_file.Name;
                                    try { monthNumber = int.Parse(name_parts[1]); yearNumber = int.Parse(name_parts[2]); }
                                    catch { sources_file_name = ""; continue; }
                                    break;
                                }
                            }
                            if (sources_file_name == "")
                            {
                                there_are_problems = true;
                                mistakes.Add("В папке " + month_directory.FullName + " не найден файл sources_мм_гггг.txt");
                                stop = true;
                                break;
                            }
                            // The year and month come from the sources file name and the day comes
                            // from the folder name; an impossible combination, such as 31 in a
                            // 30-day month, makes this constructor throw.
                            DateTime date = new DateTime(yearNumber, monthNumber, dayNumber);
                            string sources_path = month_directory.FullName + @"\" + sources_file_name;

                            // The Sun set is rebuilt for every day folder from the same files,
                            // with the chart's year passed in. Its log lines are copied into the
                            // messages, and a false first out value stops the whole run.
                            Sun_djuring_year Sun_collection = new Sun_djuring_year
                                (date.Year, sun_files, out sucessfull, out there_are_problems, out List<string> log);
                            if(there_are_problems == true)
                            {
                                mistakes.Add("При считывании файлов Sun возникли проблемы:");
                                foreach(string s in log)
                                {
                                    mistakes.Add(s);
                                }
                                mistakes.Add("");
                                if(sucessfull == false)
                                {
                                    mistakes.Add("Не прочитано ни одного файла Sun");
                                    stop = true;
                                    break;
                                }
                            }

                            string[] sources_lines;
                            Servis.Reading_of_files(sources_path, out sources_lines, out sucessfull, out error);
                            if (sucessfull == false)
                            {
                                there_are_problems = true;
                                mistakes.Add("При чтении файла " + sources_path + " произошла ошибка:");
                                mistakes.Add(error);
                                stop = true;
                                break;
                            }

                            string[] dst_lines;
                            // Unlike the sources file, a missing or unreadable Dst list skips only
                            // this day.
                            Servis.Reading_of_files(dst_directory_path + @"\Кульминировавшие до падения Dst.txt",
                                out dst_lines, out sucessfull, out error);
                            if (sucessfull == false)
                            {
                                mistakes.Add(error);
                                mistakes.Add("");
                                continue;
                            }

                            // alphaSize here is the declination span of 40°, passed to the helpers
                            // as deltaSize; the hour span is the literal 16 in those calls.
                            // Y_Screen = 40·20 = 800 px, so one degree is 20 px.
                            double alphaSize;
                            alphaSize = 40;
                            int X_Screen = 2400; int Y_Screen = (int)alphaSize * 20;
                            // The bitmap adds a 50 px margin on each side: 2500 by 900 pixels.
                            Bitmap picture = new Bitmap((X_Screen + 100), (Y_Screen + 100), PixelFormat.Format24bppRgb);
                            Graphics graphics = Graphics.FromImage(picture);
                            graphics.FillRectangle(Brushes.White, 0, 0, (X_Screen + 100), (Y_Screen + 100));
                            Pen pen;
                            pen = new Pen(Color.Yellow);
                            pen.Width = 25;
                            Font font;
                            font = new Font("Times New Roman", 25, FontStyle.Bold);
                            float alpha_center;
                            // This reset discards the value just set by the Sun set, so problems
                            // found from here on are tracked anew.
                            there_are_problems = false;

                            // Arguments after alpha_center are 16 h wide, delta -10 to 30, span
                            // 40. On failure the message is logged and drawing goes on with
                            // alpha_center at 0.
                            DrawSun(picture, graphics, font, 
                                pen, X_Screen, Y_Screen, date, Sun_collection, out alpha_center, 16, -10, 30, alphaSize,
                                out sucessfull, out error);
                            if (sucessfull == false)
                            {
                                mistakes.Add("При рисовании картинки за " + date.ToLongTimeString() + " возникли проблемы: ");
                                mistakes.Add(error);
                                mistakes.Add("");
                            }

                            // Blanks everything from just below the frame bottom (y = 851) down.
                            // This erases parts of the disk and path lying under -10° before
                            // DrawAxis writes its alfa label there, so it has to come between the
                            // two calls.
                            graphics.FillRectangle(Brushes.White, 0, Y_Screen + 51, X_Screen + 100, Y_Screen + 100);
                            DrawAxis(picture, graphics, font, pen, X_Screen, Y_Screen, date.ToLongDateString(), alpha_center, 16, -10, 30, alphaSize);          
                            
                            double a_Sun_sec = 0, d_Sun_sec = 0;
                            sucessfull = false;

                            // The Sun's position is fetched again, this time in seconds and
                            // arcseconds for the elongation test.
                            foreach (Sun_djuring_year.Solar_coordinates_in_this_day  solar_coordinate_in_this_day
                                in Sun_collection.Solar_coordinates_in_this_day_collection)
                            {
                                if (solar_coordinate_in_this_day.date == date) 
                                {
                                    a_Sun_sec = solar_coordinate_in_this_day.a_Sun_h * 3600;
                                    d_Sun_sec = solar_coordinate_in_this_day.d_Sun_g * 3600;
                                    sucessfull = true;
                                    break;
                                }
                            }

                            // Without a Sun position no elongation can be found, so the drawing
                            // objects are released and no image is saved for this day.
                            if(sucessfull == false)
                            {
                                there_are_problems = true;
                                mistakes.Add("В файлах Sun не найдена дата " + date.ToLongDateString());
                                mistakes.Add("");
                                graphics.Dispose(); picture.Dispose(); pen.Dispose(); font.Dispose();
                                continue;
                            }

                            string[] selectedSubStrings;
                            // Each non-empty line gives a source name in its first tab-separated
                            // field; only names starting with B are drawn.
                            foreach (string s in dst_lines)
                            {
                                if (s == "") { continue; }
                                selectedSubStrings = s.Split(new char[] { '\t' },
                                StringSplitOptions.RemoveEmptyEntries);
                                string sourceName = selectedSubStrings[0];
                                if (sourceName[0] != 'B') { continue; }
                                bool sourceName_was_finded = false;
                                Source.Source_workpiece Sorse = new Source.Source_workpiece();
                                // The name is looked up by parsing sources lines in order until
                                // one parses and has the same Name; the first such line is used.
                                foreach (string s2 in sources_lines)
                                {
                                    Sorse = new Source.Source_workpiece(s2);
                                    if (!(Sorse.Workpiece_is_sucesfully_maked)) { continue; }
                                    if (Sorse.Name == sourceName)
                                    {
                                        sourceName_was_finded = true;
                                        break;
                                    }
                                    }
                                if (sourceName_was_finded == false) 
                                {
                                    there_are_problems = true;
                                    mistakes.Add("Источник " + sourceName + " не был найден в файле sources.txt");
                                    mistakes.Add("");
                                    continue; 
                                }

                                double alpha2000_sec = Sorse.A_h * 3600 
                                    + Sorse.A_m * 60 + Sorse.A_s;
                                double delta2000_sec = Sorse.D_degrees * 3600 
                                    + Sorse.D_min * 60 + Sorse.D_s;
                                
                                // Precess is called with 1950 and the chart's year; its results
                                // are used as the source's position for that day.
                                Astrometry.Precess(alpha2000_sec, delta2000_sec, 1950, date.Year, out double alpha1950_sec,
                                    out double delta1950_sec, out sucessfull, out error);
                                if (sucessfull == false)
                                {
                                    there_are_problems = true;
                                    mistakes.Add("При расчете прецессии источника " + Sorse.Name + " " 
                                        + Sorse.Coordinates_for_print + " произошла ошибка:");
                                    mistakes.Add(error);
                                    mistakes.Add("");
                                    continue;
                                }

                                // Angular distance between the precessed source and the Sun, in
                                // arcseconds.
                                double elongationPlus = Astrometry.Elongation_sec(alpha1950_sec, delta1950_sec,
                                    a_Sun_sec, d_Sun_sec,
                                    out sucessfull, out error);
                                // The error branch needs both the failure flag and a value above
                                // 0.1; any other result goes on to the 80° test.
                                if (sucessfull == false && elongationPlus > 0.1)
                                {
                                    there_are_problems = true;
                                    mistakes.Add("При вычислении элонгации источника " + Sorse.Name + " " 
                                        + Sorse.Coordinates_for_print + " на " + date.ToLongDateString() + " возникли проблемы:");
                                    mistakes.Add(error);
                                    mistakes.Add("");
                                }
                                else
                                if (elongationPlus < max_elongation_sec)
                                {
                                    // DrawSources precesses the source again itself and draws it;
                                    // its log text lands in error.
                                    DrawSources(picture, graphics, font, X_Screen, Y_Screen, alpha_center, Sorse, date,
                                        16, -10, 30, alphaSize, out error);
                                }

                            }
                            // FileMode.Create overwrites a chart of the same name. The name uses
                            // the long date format of the current culture, so it changes with
                            // regional settings.
                            using (System.IO.FileStream picture_file = new System.IO.FileStream(dst_directory_path + @"\" + date.ToLongDateString() + "_elong_to_80_degrees.JPG", System.IO.FileMode.Create)) picture.Save(picture_file, ImageFormat.Jpeg);
                            graphics.Dispose(); picture.Dispose(); pen.Dispose(); font.Dispose();
                        }
                        // Set by a day-level failure above, this ends the walk over month folders
                        // as well.
                        if (stop)
                        {
                            break;
                        }
                    }
                }

                // All messages, blank separator lines included, go to log.txt even when the Sun
                // folder was missing.
                StreamWriter mistakesWriter = new StreamWriter("log.txt");
                foreach (string s in mistakes)
                {
                    mistakesWriter.WriteLine(s);
                }
                mistakesWriter.Close();
            }
            /// <summary>
            /// One colour band: a value belongs to it when it lies between sub_boundary and
            /// top_boundary, both ends included. A null bound leaves that side open.
            /// </summary>
            internal struct Color_and_boundary
            {
                internal readonly Source_color color;
                internal readonly double? top_boundary;
                internal readonly double? sub_boundary;
                internal Color_and_boundary(Source_color color_in, double? top_boundary_in, double? sub_boundary_in)
                {
                    color = color_in;
                    top_boundary = top_boundary_in;
                    sub_boundary = sub_boundary_in;
                }
            }
            /// <summary>
            /// A source placed on a day chart by name, right ascension in hours and declination in
            /// degrees, with an optional parameter that picks its colour.
            /// </summary>
            internal class Source_on_this_day
            {
                internal readonly string name;
                internal readonly double a_h;
                internal readonly double d_g;
                internal readonly double? Parameter;
                /// <summary>
                /// Stays indefinite unless the second constructor finds a band for the parameter.
                /// </summary>
                internal Source_color color = Source_color.indefinite;
                /// <summary>
                /// Starts false; neither constructor here changes it.
                /// </summary>
                internal bool yestardays_color_is_indefinite = false;

                /// <summary>
                /// Builds a source with no parameter, so its colour stays indefinite.
                /// </summary>
                internal Source_on_this_day
                    (string name_in, double a_in, double d_in)
                {
                    this.name = name_in;
                    this.a_h = a_in;
                    this.d_g = d_in;
                }

                /// <summary>
                /// Stores the position and parameter, then colours the source with the first band
                /// in marking that contains the parameter. A null parameter returns at once with no
                /// error and an indefinite colour. A null or empty marking is an error only when a
                /// parameter is given.
                /// </summary>
                internal Source_on_this_day
                    (string name_in, double a_in, double d_in,
                    double? parameter, List<Color_and_boundary> marking,
                    out bool input_is_correct, out string mistake_information)
                {
                    input_is_correct = true;
                    mistake_information = "";

                    this.name = name_in;
                    this.a_h = a_in;
                    this.d_g = d_in;
                    this.Parameter = parameter;

                    if (!Parameter.HasValue)
                    {return;}

                    if (marking == null || marking.Count == 0)
                    {
                        input_is_correct = false;
                        mistake_information = "Необходимо задать цвета и границы параметра для них";
                    }
                    else
                    {
                        // Bands are tried in list order, and shared edges go to the earlier band.
                        // With bands (blue, top 0.5) and (red, sub 0.5), a parameter of exactly
                        // 0.5 is blue. If no band contains the value, the colour stays indefinite
                        // and no error is raised.
                        for (int i = 0; i < marking.Count; i++)
                        {
                            if ((marking[i].sub_boundary == null || 
                                (parameter >= marking[i].sub_boundary && (parameter!=null && marking[i].sub_boundary != null))) &&
                                (marking[i].top_boundary == null||parameter <= marking[i].top_boundary && (parameter!=null && marking[i].top_boundary!=null))
                               )
                            {
                                this.color = marking[i].color;
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// indefinite is listed first, so it is also the value of an unset Source_color.
            /// </summary>
            internal enum Source_color { indefinite, black, blue, white, green, red }
        }
    }
}
