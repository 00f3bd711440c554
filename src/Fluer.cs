/*
 * Parses one text line into a class string and a date-time. The line is split on spaces, tabs and
 * colons: fields 1 to 3 are day, month and year, field 4 is the class, and fields 5 to 7 are hour,
 * minute and second. Field 0 is not read. The velocity fields start as 0 and empty lists here.
 */
namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
//__СТРУКТУРЫ_______________________________________________________

        internal struct Fluer
        {
//__Поля______________
            internal readonly string fluer_class;
            internal readonly System.DateTime Fluer_datetime_msk;
            internal double average_velosity;
            internal System.Collections.Generic.List<double> velocities_outrunning;
            internal System.Collections.Generic.List<double> velocities_outrunning_less_80_degrees;
//_____________________

//__Конструктор_______
            internal Fluer(
                string fluer_workpiece_string,
                out bool input_is_correct
            )
            {
                input_is_correct = true;

                fluer_class = "";
                Fluer_datetime_msk = new System.DateTime();
                average_velosity = 0;
                velocities_outrunning = new System.Collections.Generic.List<double>();
                velocities_outrunning_less_80_degrees = new System.Collections.Generic.List<double>();

                try
                {
                // The colon is a separator, so a time written 12:30:05 splits into three fields.
                char[] char_mass = { ' ', '\t', ':' };
                string[] string_mass = fluer_workpiece_string.Split(char_mass, System.StringSplitOptions.RemoveEmptyEntries);
                // A leading Cyrillic х, м or с in either case is replaced by Latin X, M or C, so
                // the class compares the same whichever alphabet was typed.
                fluer_class = string_mass[4];
                    if (fluer_class[0] == 'х' || fluer_class[0] == 'Х') { fluer_class = "X" + fluer_class.Substring(1); }
                    if (fluer_class[0] == 'м' || fluer_class[0] == 'М') { fluer_class = "M" + fluer_class.Substring(1); }
                    if (fluer_class[0] == 'с' || fluer_class[0] == 'С') { fluer_class = "C" + fluer_class.Substring(1); }
                int day = int.Parse(string_mass[1]);
                int month = int.Parse(string_mass[2]);
                // Two-digit years are taken as 20xx, so 15 becomes 2015. A year written in four
                // digits is kept as it is.
                int year = int.Parse(string_mass[3]); if (year < 100) year = year + 2000;
                int hour = int.Parse(string_mass[5]);
                int min = int.Parse(string_mass[6]);
                int sec = int.Parse(string_mass[7]);
                // Out-of-range date parts throw here and are caught, leaving the default date
                // while fluer_class may already be set.
                Fluer_datetime_msk = new System.DateTime(year, month, day, hour, min, sec);
                }
                catch
                {
                    // Too few fields, an empty class, a null line or a non-numeric part all end
                    // here with input_is_correct false.
                    input_is_correct = false;
                }
            }

//__Конец_Конструктора_
        }
//_____________________
    }
}
