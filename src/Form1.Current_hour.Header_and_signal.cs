/*
 * Reads the text header of one hour of observation records, then pulls single-channel time series
 * out of the binary data that follows it and searches them for step-shaped bursts. The constructor
 * resolves the path, trying other file-name formats when the file is missing, and parses key/value
 * header lines into readonly fields. It then validates them in a fixed order and records each
 * problem it detects in the log and the two flags. The header byte count, band count, module count
 * and time resolution it sets are what Signal_clone uses to find values in the data.
 * Rectangle_search builds on Signal_clone, finds runs lasting about five seconds and at least a
 * hundredfold above the point before them, and hands a window around each to Scintillating_source.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Big_and_useful_program_Windows_6
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region Секция данных
		internal partial class Current_hour
		{
			/// <summary>
			/// Filled from the "modulus" header line. Signal_clone uses only its length, through
			/// modul_quantity, when computing offsets.
			/// </summary>
			private int[] modul_numbers = new int[0];//номера всех модулей
			/// <summary>
			/// The -1 default marks the "nbands" line as unread and is checked after the header
			/// loop. Each data point stores one more band than this.
			/// </summary>
			internal readonly int band_quantity =-1;//количество частотных полос
			/// <summary>
			/// A value still negative after the header loop means no "fcentral" line was read, and
			/// validation stops there.
			/// </summary>
			internal readonly double central_frequency_MHz=-1;//центральная частота
			internal readonly double total_frequency_width_MHz=-1;//полная ширина частотного диапазона
			private double[] frequencies_MHz=new double[0];//частоты частотных полос
			private double[] frequency_widthes_MHz=new double[0];//ширины частотных полос
			/// <summary>
			/// Converted from the milliseconds given on the "tresolution" line. A value below
			/// 0.000001 after parsing is treated as unread.
			/// </summary>
			internal readonly double sec_in_one_point=-1;//число секунд в одной точке
			internal readonly int point_quantity = -1;//количество точек
			/// <summary>
			/// Also overwritten through the out parameter of Format_change while alternative file
			/// names are tried.
			/// </summary>
			internal readonly bool input_is_correct = true;//истинно, если входные данные в файле о текущем часе корректны
			/// <summary>
			/// Can become true while input_is_correct stays true: an atypical time constant or a
			/// length disparity only warns.
			/// </summary>
			internal readonly bool there_are_problems = false;//возникли проблемы при открытии открытии файла о текущем часе наблюдений
			internal readonly bool there_is_disparity_of_real_and_declared_lenght = false;//истинно, если предписанная длина записи (по заголовку файла) существенно (больше, чем на 3 с) отличается от фактической
			/// <summary>
			/// Lines are appended in order, and one problem may take several lines: the offending
			/// header line, then the expected form.
			/// </summary>
			private List<string> log = new List<string>();//сюда записывается протокол обнаружения проблем при открытии файла
			#endregion

			#region Конструктор
			//конструктор объекта, соответствующего текущему часу наблюдений, по полному пути до файла с именем
			internal Current_hour(string way_in)
			{
				//задание начальных значений
				input_is_correct=true;

				there_are_problems = false;

				log = new List<string>();//поскольку записей в журнале нет, то и проблем отмечено не было

				// A fixed culture with "." as the decimal separator makes header numbers such as
				// "110.25" parse the same on any system locale.
				NumberFormatInfo American_number_format = new CultureInfo("en-US", false).NumberFormat;
				American_number_format.NumberDecimalSeparator = ".";

				StreamReader sr=null;
				// May be replaced below by an alternative path that exists. The binary reader in
				// Signal_clone opens whatever path is stored here.
				way = way_in;
				FileInfo fileinf = new FileInfo(way);

				// The name pattern decides which alternative names are tried if the file is
				// absent. An unrecognised name skips opening entirely.
				file_name_type = Format_identifity(way);
				if (file_name_type == File_name_type.none)
				{
					input_is_correct = false;
					there_are_problems = true;
					log.Add("Имя файла по пути " + way + " не соответствует ни одному из известных стандартов. Оно должно иметь вид ддммгг_чч_Nн_00.pnt, ддммгг_чч_00.pnt, ддммгг_чч_Nн_00.pnthr или ддммгг_чч_00.pnthr, где ддммгг - дата не раньше 2011 г., чч - номер часа и н - номер регистратора от 1 до 2.");
					file_name_type = File_name_type.none;
				}
				else
				{
					// Each failure to open is logged with its own message and ends construction
					// with input_is_correct false and no header read.
					try
					{ sr = new StreamReader(way); }
					catch (System.IO.DirectoryNotFoundException)
					{
						input_is_correct = false;
						there_are_problems = true;
						log.Add("Не найден один из каталогов в пути " + way);
						return;
					}
					catch (System.NotSupportedException)
					{
						input_is_correct = false;
						there_are_problems = true;
						log.Add("Не удается открыть файл с именем "+way+". Данный формат пути не поддерживается.");
						return;
					}
					catch (System.UnauthorizedAccessException)
					{
						input_is_correct = false;
						there_are_problems = true;
						log.Add("Не удается открыть файл с именем " + way + ". Отказано в доступе по указанному пути. Возможно, полномочий Вашей учетной записи недостаточно для обращения к файлам из указанного каталога");
						return;
					}
					catch (System.ArgumentException)
					{
						input_is_correct = false;
						there_are_problems = true;
						log.Add("Не удается открыть файл с именем " + way + ". Возможно, имя пути пусто или содержит недопустимые знаки, или есть какие-то еще проблемы");
						return;
					}
					catch (System.IO.FileNotFoundException)
					{
						// The file named by way is absent, so names in related formats are tried
						// in list order, and the first one that exists is used.
						bool file_has_been_opened = false;
						List<File_name_type> possible_file_formats = new List<File_name_type>();
						// For example, a short_date_new_format name is retried as
						// long_date_new_format, then short_date_old_format, then
						// long_date_old_format. An old-format name has only its other date-length
						// variant.
						if (file_name_type == File_name_type.short_date_old_format)
							possible_file_formats.Add(File_name_type.long_date_old_format);
						if (file_name_type == File_name_type.short_date_new_format)
						{
							possible_file_formats.Add(File_name_type.long_date_new_format);
							possible_file_formats.Add(File_name_type.short_date_old_format);
							possible_file_formats.Add(File_name_type.long_date_old_format);
						}
						if (file_name_type == File_name_type.long_date_old_format)
							possible_file_formats.Add(File_name_type.short_date_old_format);
						if (file_name_type == File_name_type.long_date_new_format)
						{
							possible_file_formats.Add(File_name_type.short_date_new_format);
							possible_file_formats.Add(File_name_type.long_date_old_format);
							possible_file_formats.Add(File_name_type.short_date_old_format);
						}
						// Collects the original path and each alternative that did not exist, so
						// the log can list every name tried.
						List<string> all_ways = new List<string>();
						all_ways.Add(way);
						foreach (File_name_type format in possible_file_formats)
						{
							string potential_new_file_way = Format_change(way, format, out input_is_correct);
							fileinf = new FileInfo(potential_new_file_way);
							if (fileinf.Exists)
							{
								file_has_been_opened = true;
								file_name_type = format;
								// From here on, way, file_name_type and fileinf all refer to the
								// alternative file that was found.
								way = potential_new_file_way;
								break;
							}
							else
							{
								all_ways.Add(potential_new_file_way);
								continue;
							}
						}
						if (!file_has_been_opened)
						{
							input_is_correct = false;
							there_are_problems = true;
							log.Add("Не найдено файлов с именами ");
							foreach (string q in all_ways)
								log.Add(q);
							return;
						}
						else
						{
							try
							{
								sr = new StreamReader(fileinf.FullName);
							}
							catch
							{
								input_is_correct = false;
								there_are_problems = true;
								log.Add("Файл " + fileinf.FullName + " не удается открыть по неизвестным причинам.");
								return;
							}
						}
					}
					catch
					{
						input_is_correct = false;
						there_are_problems = true;
						log.Add("Файл " + way + " не удается открыть по неизвестным причинам.");
						return;
					}

					// Taken from the file actually opened. It is searched for "N2" below and
					// passed to each Scintillating_source.
					name = fileinf.Name;

					char[] delimeters = { Convert.ToChar(" "), Convert.ToChar("\t") };
					// The first line must be "numpar N", where N counts header lines including
					// this one. The loop below reads the remaining N-1 lines.
					string s = sr.ReadLine();
					// Each line adds its length plus one for its terminator. The total is used by
					// Signal_clone as the byte offset where binary data starts.
					byte_quantity_in_title = byte_quantity_in_title + s.Length + 1;
					string[] parameters = s.Split(delimeters, StringSplitOptions.RemoveEmptyEntries);
					int title_length = 0;
					// A wrong first token is logged without returning. Every header field then
					// keeps its default, and the reader is still closed at the end.
					if (parameters[0] != "numpar")
					{
						input_is_correct = false;
						there_are_problems = true;
						log.Add("Первая строка файла наблюдений имела следующий вид:");
						log.Add(s);
						log.Add("Требуется строка следующего вида:");
						log.Add("numpar      16");
						log.Add("где число означает количество строк в заголовке файла");
					}
					else
					{
						try
						{ title_length = int.Parse(parameters[1]); }
						catch
						{
							input_is_correct = false;
							there_are_problems = true;
							log.Add("Первая строка файла наблюдений имела следующий вид:");
							log.Add(s);
							log.Add("Требуется строка следующего вида:");
							log.Add("numpar      16");
							log.Add("где число означает количество строк в заголовке файла");
							return;
						}
						// A count of exactly 1 passes this check but reads no further lines, so
						// validation then fails on the central frequency.
						if (title_length < 1)
						{
							input_is_correct = false;
							there_are_problems = true;
							log.Add("Первая строка файла наблюдений имела следующий вид:");
							log.Add(s);
							log.Add("где число означает количество строк в заголовке файла");
							log.Add("Число строк в заголовке не может быть меньше 1");
						}
						else
						{
							// The zero dates and -1 times make the DateTime constructors below
							// throw if a date or time line never appeared. That throw is how
							// missing lines are detected.
							int start_year = 0;//год начала наблюдений
							int start_month = 0;//месяц начала
							int start_day = 0;//число начала
							int start_hour = -1;//часы начала наблюдений
							int start_minutes = -1;//минуты начала
							int start_seconds = -1;//секунды начала
							int end_year = 0;//год конца наблюдений
							int end_month = 0;//месяц конца
							int end_day = 0;//число конца
							int end_hour = -1;//часы конца наблюдений
							int end_minutes = -1;//минуты конца
							int end_seconds = -1;//секунды конца
							char[] data_delimeter = null;
							string[] data_strings = null;

							// Unknown keys and lines without a value are skipped. A key that repeats
							// overwrites its earlier value, and every parse failure ends construction.
							for (int i = 1; i < title_length; i++)//цикл по строкам заголовка
							{
								s = sr.ReadLine();
								byte_quantity_in_title = byte_quantity_in_title + s.Length + 1;
								parameters = s.Split(delimeters, StringSplitOptions.RemoveEmptyEntries);
								// Lines with a key but no value are skipped before the switch, so
								// parameters[1] always exists inside it.
								if (parameters.Length < 2)
									continue;
								switch (parameters[0])
								{
									case "fcentral":
										try
										{ central_frequency_MHz = System.Double.Parse(parameters[1], American_number_format); }
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку центральной частоты. Строка центральной частоты должна иметь вид:");
											log.Add("fcentral    110.25");
											return;
										}
										break;
									case "wb_total":
										try
										{ total_frequency_width_MHz = System.Double.Parse(parameters[1], American_number_format); }
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку полной ширины частотного диапазона. Строка полной ширины частотного диапазона должна иметь вид:");
											log.Add("wb_total    2.5");
											return;
										}
										break;
									case "date_begin":
										// Expects day.month.year. Fewer than three parts throws an
										// index exception, which the catch treats like a parse
										// failure.
										data_delimeter = new char[1] { '.' };
										data_strings = parameters[1].Split(data_delimeter);
										try
										{
											start_day = int.Parse(data_strings[0]);
											start_month = int.Parse(data_strings[1]);
											start_year = int.Parse(data_strings[2]);
										}
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку даты начала наблюдений. Строка даты начала наблюдений должна иметь вид:");
											log.Add("date_begin  22.09.2012");
											return;
										}
										break;
									case "time_begin":
										// Expects hours:minutes:seconds, for example "4:00:00"
										// gives 4, 0 and 0.
										data_delimeter = new char[1] { ':' };
										data_strings = parameters[1].Split(data_delimeter);
										try
										{
											start_hour = int.Parse(data_strings[0]);
											start_minutes = int.Parse(data_strings[1]);
											start_seconds = int.Parse(data_strings[2]);
										}
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку времени начала наблюдений. Строка времени начала наблюдений должна иметь вид:");
											log.Add("time_begin  4:00:00");
											return;
										}
										break;
									case "date_end":
										data_delimeter = new char[1] { '.' };
										data_strings = parameters[1].Split(data_delimeter);
										try
										{
											end_day = int.Parse(data_strings[0]);
											end_month = int.Parse(data_strings[1]);
											end_year = int.Parse(data_strings[2]);
										}
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку даты окончания наблюдений. Строка даты окончания наблюдений должна иметь вид:");
											log.Add("date_end  22.09.2012");
											return;
										}
										break;
									case "time_end":
										data_delimeter = new char[1] { ':' };
										data_strings = parameters[1].Split(data_delimeter);
										try
										{
											end_hour = int.Parse(data_strings[0]);
											end_minutes = int.Parse(data_strings[1]);
											end_seconds = int.Parse(data_strings[2]);
										}
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку времени окончания наблюдений. Строка времени окончания наблюдений должна иметь вид:");
											log.Add("time_end  4:00:00");
											return;
										}
										break;
									case "modulus":
										List<int> modul_numbers_list = new List<int>();
										// Tokens that do not parse as integers are silently
										// dropped. A number below 1 is kept, but it fails the
										// check after the loop.
										for (int j = 1; j < parameters.Length; j++)
										{
											try
											{
												int potential_modul_number = int.Parse(parameters[j]);
												if (potential_modul_number < 1)
													input_is_correct = false;
												modul_numbers_list.Add(potential_modul_number);
											}
											catch
											{ continue; }
										}
										modul_numbers = modul_numbers_list.ToArray();
										if (!input_is_correct)
										{
											there_are_problems = true;
											log.Add("Строка");
											log.Add(s);
											log.Add("содержит неположительное значение. Номер модуля должен быть положительным. Продолжение работы невозможно.");
											return;
										}
										break;
									case "tresolution":
										// The file gives milliseconds. For example, "tresolution
										// 99.9424" becomes 0.0999424 s.
										try
										{ sec_in_one_point = System.Double.Parse(parameters[1], American_number_format) * 0.001; }
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как строку временного разрешения. Строка временного разрешения должна иметь вид:");
											log.Add("tresolution 99.9424");
											log.Add("или");
											log.Add("tresolution 12.4928");
											return;
										}
										// The resolution matches a typical value when it differs
										// from it by less than 1% of the smaller of the two. The
										// first typical value is tested before the second.
										double eps = Math.Abs(sec_in_one_point - BSA_parameters.sec_in_one_point_typical_0_1s);
										if (eps / Math.Min(sec_in_one_point, BSA_parameters.sec_in_one_point_typical_0_1s) < 0.01)
											date_type = BSA_parameters.Date_type.short_data;
										else
										{
											eps = Math.Abs(sec_in_one_point - BSA_parameters.sec_in_one_point_typical_0_01s);
											if (eps / Math.Min(sec_in_one_point, BSA_parameters.sec_in_one_point_typical_0_01s) < 0.01)
												date_type = BSA_parameters.Date_type.long_data;
											else
											{
												// An unmatched resolution is only a warning:
												// input_is_correct is not cleared, and construction
												// continues.
												date_type = BSA_parameters.Date_type.strange;
												there_are_problems = true;
												log.Add("Файл имеет нетипичную постоянную времени, равную " + sec_in_one_point + " с.");
												log.Add("Для источников не будет вычислен спектр мощности.");
												log.Add("");
											}
										}
										break;
									case "npoints":
										try
										{ point_quantity = int.Parse(parameters[1]); }
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как содержащую количество точек. Строка количества точек должна иметь вид:");
											log.Add("npoints     36019");
											return;
										}
										break;
									case "nbands":
										try
										{ band_quantity = int.Parse(parameters[1]); }
										catch
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Строку ");
											log.Add(s);
											log.Add("Не удается интерпретировать как содержащую количество полос. Строка количества полос должна иметь вид:");
											log.Add("nbands      6");
											return;
										}
										break;
									case "wbands":
										List<double> widthes = new List<double>();
										// Despite its name, this holds the last value below 0.001
										// found on the line, and that value is what the log
										// reports.
										double minimum_width = 0d;
										for (int j = 1; j < parameters.Length; j++)
										{
											try
											{
												double potential_width_MHz = System.Double.Parse(parameters[j], American_number_format);
												if (potential_width_MHz < 0.001)
 													{ input_is_correct = false; minimum_width = potential_width_MHz;}
												widthes.Add(potential_width_MHz);
											}
											catch
											{ continue; }
										}
										frequency_widthes_MHz = widthes.ToArray();
										if (!input_is_correct)
										{
											there_are_problems = true;
											log.Add("Одно из значений в строке ");
											log.Add(s);
											log.Add(", а именно " + minimum_width + " , меньше 0.001. Это недопустимое значение для ширины полосы частот");
											log.Add("Возможно, данные считаны некорректно из-за нарушенного формата строки. Пример правильного формата:");
											log.Add("wbands      0.4150390625 0.4150390625 0.4150390625 0.4150390625 0.4150390625 0.4248046875");
											return;
										}
										break;
									case "fbands":
										List<double> frequencies = new List<double>();
										// Reused here to hold the last offending frequency for the
										// log message.
										minimum_width = 0d;
										for (int j = 1; j < parameters.Length; j++)
										{
											try
											{
												double potential_frequency_MHz = System.Double.Parse(parameters[j], American_number_format);
												if (potential_frequency_MHz < 0.001)
													{ input_is_correct = false; minimum_width = potential_frequency_MHz; }
												frequencies.Add(potential_frequency_MHz);
											}
											catch
											{ continue; }
										}
										frequencies_MHz = frequencies.ToArray();
										if (!input_is_correct)
										{
											there_are_problems = true;
											log.Add("Одно из значений в строке ");
											log.Add(s);
											log.Add(", а именно " + minimum_width + " , меньше 0.001. Это недопустимое значение для частоты");
											log.Add("Возможно, данные считаны некорректно из-за нарушенного формата строки. Пример правильного формата:");
											log.Add("fbands      109.20751953125 109.62255859375 110.03759765625 110.45263671875 110.86767578125 111.28759765625");
											return;
										}
										break;
									default:
										continue;
								}
							}

							// Checks run in a fixed order through nested else branches, so only
							// the first failed requirement is logged.
							if (central_frequency_MHz < 0)
							{
								input_is_correct = false;
								there_are_problems = true;
								log.Add("Не удалось прочесть строку центральной частоты. Строка центральной частоты должна иметь вид:");
								log.Add("fcentral    110.25");
							}
							else
							{
								if (total_frequency_width_MHz < 0)
								{
									input_is_correct = false;
									there_are_problems = true;
									log.Add("Не удается прочесть строку полной ширины частотного диапазона. Строка полной ширины частотного диапазона должна иметь вид:");
									log.Add("wb_total    2.5");
								}
								else
								{
									// Also fails on an impossible date, such as month 13, and not
									// only on a missing line.
									try
									{ begin_of_observation_DateTime = new DateTime(start_year, start_month, start_day, start_hour, start_minutes, start_seconds); }
									catch
									{
										input_is_correct = false;
										there_are_problems = true;
										log.Add("Не удалось прочесть дату или время начала наблюдений.");
										log.Add("Строка даты начала наблюдений должна иметь вид:");
										log.Add("date_begin  22.09.2012");
										log.Add("Строка времени начала наблюдений должна иметь вид:");
										log.Add("time_begin  4:00:00");
										return;
									}
									try
									{ declared_end_of_observation = new DateTime(end_year, end_month, end_day, end_hour, end_minutes, end_seconds); }
									catch
									{
										input_is_correct = false;
										there_are_problems = true;
										log.Add("Не удалось прочесть дату или время окончания наблюдений.");
										log.Add("Строка даты окончания наблюдений должна иметь вид:");
										log.Add("date_end  22.09.2012");
										log.Add("Строка времени окончания наблюдений должна иметь вид:");
										log.Add("time_end  4:00:00");
										return;
									}
									if (modul_numbers.Length == 0)
									{
										input_is_correct = false;
										there_are_problems = true;
										log.Add("Не удалось прочесть ни одного номера модуля. Строка с номерами модулей должна иметь вид:");
										log.Add("modulus      1 2 3 4 5 6");
									}
									else
									{
										// The default of -1 is below this threshold, so a missing
										// "tresolution" line fails here.
										if (sec_in_one_point < 0.000001)
										{
											input_is_correct = false;
											there_are_problems = true;
											log.Add("Не удалось считать временное разрешение. Строка временного разрешения должна иметь вид:");
											log.Add("tresolution 99.9424");
										}
										else
										{
											if (point_quantity < 0)
											{
												input_is_correct = false;
												there_are_problems = true;
												log.Add("Не удалось считать строку с количеством точек. Строка количества точек должна иметь вид:");
												log.Add("npoints     36019");
											}
											else
											{
												if (band_quantity < 0)
												{
													input_is_correct = false;
													there_are_problems = true;
													log.Add("Не удалось считать строку с количеством полос. Строка количества полос должна иметь вид:");
													log.Add("nbands      6");
												}
												else
												{
													// Both per-band arrays must have exactly nbands
													// entries. Tokens dropped during parsing show up
													// here as a count mismatch.
													if (frequency_widthes_MHz.Length != band_quantity)
													{
														input_is_correct = false;
														there_are_problems = true;
														log.Add("В заголовке файла выявлено противоречие. Указано, что количество частотных полос равно " + band_quantity + ", в то время как ширина указана для " + frequency_widthes_MHz.Length + " полос.");
														log.Add("Возможно, неправильно считаны данные из-за нарушения формата строк. Строка количества полос должна иметь вид:");
														log.Add("nbands      6");
														log.Add("Строка ширины частотных полос должна иметь вид:");
														log.Add("wbands      0.4150390625 0.4150390625 0.4150390625 0.4150390625 0.4150390625 0.4248046875");
													}
													else
													{
														if (frequencies_MHz.Length != band_quantity)
														{
															input_is_correct = false;
															there_are_problems = true;
															log.Add("В заголовке файла выявлено противоречие. Указано, что количество частотных полос равно " + band_quantity + ", в то время как частота указана для " + frequencies_MHz.Length + " полос.");
															log.Add("Возможно, неправильно считаны данные из-за нарушения формата строк. Строка количества полос должна иметь вид:");
															log.Add("nbands      6");
															log.Add("Строка частот должна иметь вид:");
															log.Add("fbands      109.20751953125 109.62255859375 110.03759765625 110.45263671875 110.86767578125 111.28759765625");
														}
														else
														{
															// The number of modules listed in the header, used
															// by Signal_clone as part of the per-point record
															// size.
															modul_quantity = modul_numbers.Length;

															// For example, 36019 points at 0.0999424 s each give
															// about 3599.83 s.
															real_lenght_sec = point_quantity * sec_in_one_point;

															//проверка того, что в заголовке декларируется та же продолжительность записи, что и в файле
															TimeSpan duration = declared_end_of_observation.Subtract(begin_of_observation_DateTime);
															// For example, a declared span from 4:00:00 to
															// 5:00:00 gives 3600 s. Against the 3599.83 s above,
															// that is a difference of about -0.17 s.
															declared_lenght_sec = duration.TotalSeconds;
															real_lenght_sec_minus_declared = real_lenght_sec - declared_lenght_sec;
															// A difference beyond the allowed tolerance sets
															// warning flags only. The header is still accepted.
															if (Math.Abs(real_lenght_sec_minus_declared) > allowable_difference_of_declared_and_real_lenght_sec)
															{
																there_are_problems = true;
																there_is_disparity_of_real_and_declared_lenght = true;
																log.Add("Декларирована запись с " + begin_of_observation_DateTime.ToString() + " по " + declared_end_of_observation.ToString() + ", что составляет " + declared_lenght_sec + " c.");
																log.Add("В то же время в записи " + point_quantity + " точек по " + sec_in_one_point + " с., что составляет " + real_lenght_sec + " c.");
																log.Add("Разница составляет " + real_lenght_sec_minus_declared + " с.");
															}

															// Registrator 2 is chosen whenever "N2" appears
															// anywhere in the file name. Any other name gives
															// registrator 1.
															registrator_number = 1;
															Regex N2_reg_exp = new Regex("N2");
															if (N2_reg_exp.IsMatch(name))
																registrator_number = 2;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// Only the text header is read through this reader. Signal_clone reopens the
					// file in binary mode for the data.
					sr.Close();
				}
			}
			#endregion

			#region Методы
			//возвращает копию номеров модулей
			internal int[] Modul_numbers_clone()
			{
				// Clone gives a separate array, so changes by the caller never reach the parsed
				// header.
				return (int[])modul_numbers.Clone();
			}

			//возвращает копию частот в изучаемой полосе
			internal double[] Frequencies_MHz_clone()			
			{
				return (double[])frequencies_MHz.Clone();
			}

			//возвращает копию ширин полос
			internal double[] Frequency_widthes_MHz_clone()
			{
				return (double[])frequency_widthes_MHz.Clone();
			}

			//возвразает копию журнала обнаружения проблем
			internal string[] Log_clone()
			{
				// ToArray copies the list, so later additions to the log do not appear in an array
				// already returned.
				return log.ToArray();
			}


			//возвращает копию исходного сигнала от star_index до end_index для луча beam_number, от модуля modul_number, в полосе band_number
			internal double[] Signal_clone(int? start_index_in, int? end_index_in, int modul_number, int beam_number, int band_number, out bool input_is_correct, out string mistake_information)
			{
				//инициализация
				int start_index = 0;
				// A null start means the first point.
				if (start_index_in != null)
					start_index = (int)start_index_in;
				// Number of points implied by the header's point count and time resolution; valid
				// indices are 0 to real_point_quantity-1.
				int real_point_quantity = (int)(real_lenght_sec / sec_in_one_point);
				// A null end means the last point of the record.
				int end_index = real_point_quantity - 1;
				if (end_index_in != null)
					end_index = (int)end_index_in;

				double[] signal;//итоговый сигнал

				// This prefix is kept only for index errors. Once the indices pass, it is cleared
				// before the module and beam checks.
				mistake_information = "Попытка скопировать сигнал от точки с индексом " + start_index + " до точки с индексом " + end_index + ". ";
				//проверка сигнала на наличие проблем, в случае их возникновения последующие проверки не производятся
				if (start_index < 0 || end_index < 0)
				{
					input_is_correct = false;
					mistake_information = mistake_information + "Индексы должны быть положительными.";
					signal = null;
					return signal;
				}
				if (start_index >= real_point_quantity || end_index >= real_point_quantity)
				{
					input_is_correct = false;
					mistake_information = mistake_information + "максимальное допустимое значение индекса равно " + (real_point_quantity - 1) + ", т.к. длин записи составляет " + real_lenght_sec + " секунд.";
					signal = null;
					return signal;
				}
				if (start_index > end_index)
				{
					input_is_correct = false;
					mistake_information = mistake_information + "Начальный индекс не может быть больше конечного.";
					signal = null;
					return signal;
				}
				input_is_correct = true;
				mistake_information = "";
				// The module number is checked against the per-registrator constant, not against
				// modul_quantity read from the header.
				if (modul_number < 1 || modul_number > BSA_parameters.modul_quantity_in_one_registrator)
				{
					input_is_correct = false;
					mistake_information = "Попытка присвоить модулю номер " + modul_number + ". Номер модуля должен быть от 1 до " + BSA_parameters.modul_quantity_in_one_registrator;
					signal = null;
					return signal;
				}
				if (beam_number < 1 || beam_number > BSA_parameters.beam_quantity_in_one_modul)
				{
					input_is_correct = false;
					mistake_information = "Попытка присвоить лучу номер " + beam_number + ". Номер луча должен лежать в диапазоне от 1 до " + BSA_parameters.beam_quantity_in_one_modul;
					signal = null;
					return signal;
				}

				// The 1-based indices are only used in the offset arithmetic: subtracting 1 at
				// total_offset restores the 0-based start.
				start_index = start_index + 1;//коррекция индексов для начала отсчета с единицы, а не с нуля
				end_index = end_index + 1;

				// Opens the path stored by the constructor, which may be an alternative name found
				// when the original file was missing.
				FileStream fs = new FileStream(way, FileMode.Open, FileAccess.Read);
				BinaryReader br = new BinaryReader(fs);
				int bands = band_quantity + 1;//+1 за счет ложной полосы субдиспресии
				// Each point stores values ordered by module, then beam, then band, as 4-byte
				// floats. For example, module 2, beam 3, band 1 with 7 bands starts (B*7 + 2*7 +
				// 0)*4 bytes after the header, where B is beams per module.
				long offset_to_data = byte_quantity_in_title + ((modul_number - 1) * BSA_parameters.beam_quantity_in_one_modul * bands + (beam_number - 1) * bands + band_number - 1) * 4;
				// Bytes in one full point across all modules, beams and bands: the distance
				// between consecutive samples of the same channel.
				int total_length_in_bites = modul_quantity * BSA_parameters.beam_quantity_in_one_modul * bands * 4;
				// Skips whole points before the requested start. For a 0-based start of 10, that
				// is 10 strides past the channel's first sample.
				long total_offset = offset_to_data + (start_index-1) * total_length_in_bites;
				br.BaseStream.Seek(total_offset, SeekOrigin.Begin);

				//чтение данных из файла	
				signal = new double[end_index-start_index+1];
				for (int i = start_index; i <= end_index; i++)
				{
					// ReadSingle reads a 4-byte float, which is widened to double. The seek then
					// skips the rest of the stride to the same channel in the next point.
					signal[i - start_index] = br.ReadSingle();
					br.BaseStream.Seek(total_length_in_bites - 4, SeekOrigin.Current);
				}
				br.Close();
				fs.Close();
				return signal;
			}

			//возвращает массив найденных alglib приближений по параметрам модели
			internal List<Scintillating_source> Rectangle_search(int? start_index, int? end_index, int modul_number, int beam_number, int band_number, out bool input_is_correct, out string mistake_information)
			{
				// Comparisons with a null int? are false, so null indices pass through unchanged,
				// and Signal_clone applies its own defaults.
				int real_point_quantity = (int)(real_lenght_sec / sec_in_one_point);
				if ((start_index < 0) || (start_index >= real_point_quantity))
					start_index = 0;
				// An end index out of range is moved to the last point of the record.
				if ((end_index <= 0) || (end_index >= real_point_quantity))
					end_index = real_point_quantity - 1;

				// Errors from Signal_clone, such as a bad module or beam number, are returned
				// unchanged through the out parameters, together with a null result.
				double[] corrected_zoomed_signal=Signal_clone(start_index, end_index, modul_number, beam_number, band_number, out input_is_correct, out mistake_information);
				if (input_is_correct == false)
					return null;

				// Shifting makes the minimum exactly 1e-7 and every value positive, so the ratios
				// below never divide by zero or change sign.
				double[] shifted_signal = new double[corrected_zoomed_signal.Length];//сигнал, перенесенный в положительную область
				double minimum_signal = corrected_zoomed_signal.Min();
				for (int i = 0; i < shifted_signal.Length; i++)
					shifted_signal[i] = corrected_zoomed_signal[i] - minimum_signal + 1e-7;
				List<Scintillating_source> alglib_models = new List<Scintillating_source>();
				// Example: at 0.0999424 s per point, 6 s rounds to 60 points; a run longer than
				// that is not a step.
				int maximum_time = (int)Math.Round(6d / sec_in_one_point);//максимальное время просвечивания источника в наблюдениях
				for (int i = 1; i < shifted_signal.Length; i++)
				{
					// A jump of at least a hundredfold from one point to the next marks a possible
					// onset, with i as its first raised point.
					if (shifted_signal[i] / shifted_signal[i - 1] < 100)
						continue;
					//происходит зажигание источника, i - первая точка засвеченного поля
					double a = shifted_signal[i - 1];//все точки целого поля, не-100, в отличие от 0.2
					double b = shifted_signal[i];//все точки неполностью засвеченного поля, не-100, в отличие от 0.2
					int time = i;
					List<double> presence_of_signal = new List<double>();
					bool correct_source = true;
					// Counts consecutive points that stay more than a hundredfold above the level
					// just before the onset. A ratio of exactly 100 at i gives an empty run, which
					// is rejected below.
					while (shifted_signal[time] / a > 100)//источник есть
					{
						presence_of_signal.Add(shifted_signal[time]);
						if (presence_of_signal.Count > maximum_time)
						{
							correct_source = false;
							break;//источник просуществует долго
						}
						time++;//источник просуществует пока
						if (time == shifted_signal.Length)
							break;//если дошли до конца файла, то источник корректен
					}
					if (!correct_source)
						continue;
					// Only runs of 4 to 6 s are kept. For example, 50 points at 0.0999424 s last
					// about 5.0 s and pass, while 30 points, about 3.0 s, are skipped.
					int n=presence_of_signal.Count;
					double abs_time = n * sec_in_one_point;//время жизни источника в секундах
					if ((Math.Abs(abs_time - 5) > 1)||(time==shifted_signal.Length))
						continue;//если источник существует не меньше 4 с и не больше 6 с, считаем, что он если не реален, то наиболее вероятен. Нейтрализуется глюк с записью конца файла высоким уровнем сигнала.

					// For example, at 0.0999424 s per point, t1 = 50 and t2 = 600. The window then
					// runs from i-650 to i+700.
					int t1 = (int)Math.Round(5d / sec_in_one_point);//число точек за 5 с
					int t2 = (int)(60d / sec_in_one_point);//число точек между двумя соседними импульсами
					int left_boundary = i - t1 - t2;//индекс начала аппроксимации
					int right_boundary = i + 2 * t1 + t2;//индекс конца аппроксимации
					// The offset is measured from the window start. With t1 = 50 and t2 = 600 it
					// is 675, which is i+25: halfway through the 5 s step.
					int left_impulse_offset = t2 + 3 * t1 / 2;
					if (left_boundary < 0)
					{
						// Lowering the offset by the overshoot keeps left_boundary +
						// left_impulse_offset pointing at the same signal index after clipping.
						left_impulse_offset = left_impulse_offset + left_boundary;
						left_boundary = 0;
					}
					if (right_boundary > (shifted_signal.Length - 1))
						right_boundary = shifted_signal.Length - 1;

					double[] for_alglib = new double[right_boundary - left_boundary + 1];
					// The window is copied from the unshifted signal, so the model sees original
					// values, not the positive-shifted ones.
					Array.Copy(corrected_zoomed_signal, left_boundary, for_alglib, 0, for_alglib.Length);
					int accumulated_shift = 0;
					if (start_index != null)
						accumulated_shift = (int)start_index;
					// The index within the requested range plus the range start gives the index
					// from the beginning of the record. The time is derived from it and the header
					// start time.
					int  global_left_impulse_index = left_boundary + left_impulse_offset + accumulated_shift;
					DateTime global_left_impulse_time = begin_of_observation_DateTime.AddSeconds(global_left_impulse_index * sec_in_one_point);
					Scintillating_source alglib_model = new Scintillating_source(name, for_alglib, left_impulse_offset, global_left_impulse_index, global_left_impulse_time);
					// A source is kept only if Scintillating_source reports no problems. After it,
					// the search resumes past its window, so windows of kept sources never
					// overlap.
					if (!alglib_model.There_are_problems_in_general_band_set)
					{
						alglib_models.Add(alglib_model);
						i = right_boundary;//хотя мы и не останавливали этот цикл настоящим break, но он и так закончится сам, когда выйдет за размер мвссива
					}
				}
				// An empty list means no accepted step was found. Null is returned only when
				// Signal_clone rejected its input.
				return alglib_models;
			}
			#endregion
		}
	}
}
