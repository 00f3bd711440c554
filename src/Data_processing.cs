using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        internal static class Data_processing
        {
            /// <summary>
            /// Sorts the caller's array in place, so the caller sees its data reordered. An empty
            /// array throws IndexOutOfRangeException.
            /// </summary>
            internal static double Median (double[] initial_array)// возвращает медиану массива
            {
                Array.Sort(initial_array);// сортировка
                int ostatok;
                // Example: length 5 gives middle 2 and returns the element at [2]. Length 4 gives
                // the mean of [1] and [2].
                int middle = Math.DivRem(initial_array.Length, 2, out ostatok);// если остаток не равен 0, то в середине находится ровно одна точка, и это - вернувшийся первым аргумент метода DivRem - индекс середины в отсортированном массиве
                if (ostatok != 0) return initial_array[initial_array.Length / 2];
                return (initial_array[initial_array.Length / 2] + initial_array[initial_array.Length / 2 - 1]) / 2;
            }

            /// <summary>
            /// Binary search narrows the range to two neighbouring indices and returns the closer
            /// one, with ties going to the upper index. Values outside the array's range give index
            /// 0 or Length-1. An empty array throws.
            /// </summary>
            internal static int Nearest_element_index(double[] sorted_array, double searched_value) // метод, находящий индекс числа sorted_array[index], ближайшего к заданному searched_value. Массив должен быть отсортирован
            {// при этом  sorted_array[0] <= searched_value < sorted_array[sorted_array.Length - 1]
                int vozmojniy_index = sorted_array.Length / 2; // после этой итерации поиска делается предположение о том, что индекс, в котором лежит элемент, чьё значение присвоилось переменной searched_value, лежит в одном из диапазонов:
                //                                                                [0,  vozmojniy_index] || [vozmojniy_index, sorted_array.Length - 1]
                int range_1_beginning = 0; int range_2_end = sorted_array.Length - 1;// range_n_beginning - начало n-го диапазона, range_n_end - конец n-го диапазона. На момент первого обращения (на момент вызова метода) они означают начало и конец всего массива
                while (range_2_end - range_1_beginning > 1)// цикл заканчивается, когда оба диапазона уменьшились до одноэлементных. То, в котором лежит searched_value, тот и считается
                {
                    // Keeps sorted_array[range_1_beginning] <= searched_value <
                    // sorted_array[range_2_end] while the range shrinks.
                    if (sorted_array[vozmojniy_index] > searched_value) range_2_end = vozmojniy_index; else range_1_beginning = vozmojniy_index;// определяем, какой из диапазонов выбираем
                    vozmojniy_index = range_1_beginning + (range_2_end - range_1_beginning) / 2;// присваиваем значение возможному индексу - серединке того диапазона, какой выбрали
                }// сейчас между range_1_beginning и range_2_end не осталось других индексов - по ним и будет происходить сравнение
                double range_2_end_difference = sorted_array[range_2_end] - searched_value;
                double range_1_beginning_difference = searched_value - sorted_array[range_1_beginning];
                if (range_2_end_difference > range_1_beginning_difference) return range_1_beginning;
                return range_2_end;
            }

            /// <summary>
            /// Uses the population formulas k = cov(x,y)/var(x) and b = mean(y) - k*mean(x). Empty
            /// lists make N zero, and equal x values make the dispersion zero, so k turns to NaN or
            /// infinity without an error flag.
            /// </summary>
            internal static void Least_squares_method (List<double> x, List<double> y, out double k, out double b, out bool input_is_correct, out string mistake_information)
                // функции метода наименьших квадратов передаются две коллекции List<double> - от координат. Выходные параметры - k (в формуле y = kx + b), b; переменная общего назначения, указывающая на ошибки.
            {
                input_is_correct = true;
                mistake_information = "";
                k = 0; b = 0;// обязательная затычка, чтобы компилятор не орал
                if (x.Count != y.Count)
                {
                    input_is_correct = false;
                    mistake_information = "Длина коллекции х равна " + x.Count + ", а длина коллекции у - " + y.Count + ". ";
                    mistake_information += "Для применения метода наименьших квадратов они должны совпадать.";
                    return;
                }
                double N = x.Count; // число точек
                double sum_of_x = 0; foreach (double element in x) sum_of_x += element;// пишется сумма элементов x
                double middle_x = sum_of_x / N;// высчитывается усредненный x
                double sum_x_square = 0; foreach (double element in x) sum_x_square += element * element;// пишется сумма квадратов элементов x
                double middle_x_square = sum_x_square / N;// high school knowledge
                // E[x²] - E[x]² can lose precision when x values are large and close together.
                double dispersion_x = middle_x_square - middle_x * middle_x;// дисперсия x
                double sum_y = 0; foreach (double element in y) sum_y += element;// пишется сумма элементов y
                double middle_y = sum_y / N;// среднее y
                double sum_x_y = 0; for (int i = 0; i < N; i++) sum_x_y += x[i] * y[i];// пишется сумма элементов (x * y)
                double middle_x_y = sum_x_y / N;// среднее (x * y)
                double ковариация = middle_x_y - middle_x * middle_y;
                k = ковариация / dispersion_x;
                b = middle_y - k * middle_x;
            }

            /// <summary>
            /// Convolves the signal with a sin²(x)/x² pattern of point_quantity_in_sinus points. It
            /// returns the index in massiv that the pattern centre covered when the convolution
            /// peaked.
            /// </summary>
            internal static int Svertka(double[] massiv, int lenght_center_region_when_svertka_max_is_searching_point, int point_quantity_in_sinus, out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true;
                mistake_information = "";
                if (massiv == null)
                {
                    input_is_correct = false;
                    mistake_information = "Массив сигнала, который предполагается свернуть с диаграммой направленности, не инициализирован";
                    return 0;
                }
                if (massiv.Length == 0)
                {
                    input_is_correct = false;
                    mistake_information = "Массив сигнала, который предполагается свернуть с диаграммой направленности, не содержит ни одного элемента";
                    return 0;
                }
                if (lenght_center_region_when_svertka_max_is_searching_point <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "Длина окрестности центра, где нужно искать максимум свертки, задана как " + lenght_center_region_when_svertka_max_is_searching_point + " точек. Длина обязана быть положительной";
                    return 0;
                }
                if (lenght_center_region_when_svertka_max_is_searching_point > massiv.Length)
                {
                    input_is_correct = false;
                    mistake_information = "Длина окрестности центра, где нужно искать максимум свертки, задана как " + lenght_center_region_when_svertka_max_is_searching_point + " точек, что превышает ";
                    mistake_information += "общую длину массива в " + massiv.Length + " точек.";
                    return 0;
                }
                if (point_quantity_in_sinus <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "Задано число точек в диаграмме направленности, равное " + point_quantity_in_sinus + ". Число должно быть положительным";
                    return 0;
                }
                if (point_quantity_in_sinus < 7)
                {
                    input_is_correct = false;
                    mistake_information = "Задано число точек в диаграмме направленности, равное " + point_quantity_in_sinus + ". Число должно быть равно длине источника в точках. ";
                    mistake_information += "Даже если Вы усреднили данные по минуте, " + point_quantity_in_sinus + " - это слишком маленькое значение";
                    return 0;
                }
                if (point_quantity_in_sinus >= massiv.Length)
                {
                    input_is_correct = false;
                    mistake_information = "Задано число точек в диаграмме направленности, равное " + point_quantity_in_sinus + ", при общей длине входного сигнала в ";
                    mistake_information += massiv.Length + " точек. Длина ДН должна быть меньше длины сигнала (лучше всего в два раза).";
                    return 0;
                }
                int new_massiv_length = massiv.Length - point_quantity_in_sinus;
                if (new_massiv_length < lenght_center_region_when_svertka_max_is_searching_point)
                {
                    input_is_correct = false;
                    mistake_information = "В переданном массиве всего " + massiv.Length + " точек, в диаграмме " + point_quantity_in_sinus;
                    mistake_information += " точек, значит, в массиве свертки всего " + massiv.Length + " - " + point_quantity_in_sinus;
                    mistake_information += " = " + (massiv.Length - point_quantity_in_sinus) + " точек, а максимум в массиве свертки предполагается искать в окрестности шириной ";
                    mistake_information += lenght_center_region_when_svertka_max_is_searching_point + " точек вблизи центра ";
                    return 0;
                }
                // When the minimum is negative the signal is shifted up, and this changes the
                // caller's array in place.
                double min = massiv.Min();// пишется минимальное значение
                if (min < 0)
                {
                    for (int i = 0; i < massiv.Length; i++)
                        massiv[i] = massiv[i] - min;// такое изменение сигнала должно привести к тому, что ноль будет играть роль минимума сигнала. Это нужно, чтобы не тащить знак к функции минимума свертки, которую будем искать ниже
                }
                int ostatok; Math.DivRem(point_quantity_in_sinus, 2, out ostatok);// проверка четности числа точек в диаграмме
                // An even pattern length is made odd, so the pattern has one exact centre point.
                // Example: 10 becomes 11, with centre index 5.
                if (ostatok == 0) point_quantity_in_sinus++;// длина диаграммы делается нечетной
                int shift_right = lenght_center_region_when_svertka_max_is_searching_point / 2;// если длина массива нечетная, то шаг требуется тоже нечетный, т.к. ниже все равно идет выделение серединки
                int maximum_point = shift_right;// дефолтное значение того, что пишется в максимальной точке
                double[] sinus = new double[point_quantity_in_sinus];// массив квадрата функции синуса с учетом, что в середине - 1
                // x runs from -π up to 0 at the centre, and the second half is mirrored. At the
                // centre x = 0 gives 0/0 = NaN, which is why that point is overwritten with 1
                // below.
                for (int i = 0; i <= point_quantity_in_sinus / 2; i++)
                {
                    double x = -Math.PI + Math.PI / (point_quantity_in_sinus / 2) * i;// независимая переменная в промежутке [-пи, пи]
                    sinus[i] = Math.Sin(x) / x * (Math.Sin(x) / x);// выражение sin^2(x) / x^2 в точке x
                    sinus[point_quantity_in_sinus - 1 - i] = sinus[i];// симметрия относительно центра
                }
                sinus[point_quantity_in_sinus / 2] = 1;
                // закончилась нарезка массива диаграммы ДН2
                List<double> svertka = new List<double>();// массив, в который будет записываться результат свертки
                // Only positions where the whole pattern fits are computed, which gives
                // massiv.Length - point_quantity_in_sinus values. The extra point added to an odd
                // pattern length is not accounted for in this count.
                for (int i = 0; i < new_massiv_length; i++)// свертка
                {
                    double s = 0;// локальное значение свертки
                    for (int j = 0; j < point_quantity_in_sinus; j++)
                    {
                        s = s + sinus[j] * massiv[i + j];// обычная свертка, множим на синус первый элемент, второй и тд, и пишем результат
                    }
                    svertka.Add(s);
                }

                // определяем участок, в котором будет поиск.
                int border_2 = shift_right;
                Math.DivRem(massiv.Length, 2, out ostatok);
                if (ostatok != 0) border_2 = shift_right - 1;
                // The search starts shift_right points from the left end and skips about the same
                // margin on the right, with border_2 one less for odd signal lengths, and ends at
                // the last convolution value. maximum_point stays shift_right when nothing beats
                // svertka[shift_right].
                double maximum_svertka = svertka[shift_right];// пишется дефолтовый выбор (точка свертки в шаге от левого края)
                for (int i = shift_right; i <= svertka.Count - border_2 && i < svertka.Count; i++)
                {
                    if (maximum_svertka < svertka[i])
                    {
                        maximum_svertka = svertka[i]; maximum_point = i;
                    }
                }

                // смещаем координату максимума свертки на половину ДН, чтобы получить точку, где, вероятней всего, склонение луча совпадает со склонением центра сигнала
                maximum_point = maximum_point + (sinus.Length - 1) / 2;
                return maximum_point;
            }

            /// <summary>
            /// Averages blocks of step_in_point points. A partial tail is not averaged alone: the
            /// last step_in_point points of the array are used, so the final block overlaps the one
            /// before it.
            /// </summary>
            internal static double[] Averaging(double[] initial_array, int step_in_point, out bool input_is_correct, out string mistake_information)// метод, усредняющий утырский массив по шагу step_in_point
            {
                input_is_correct = true; 
                mistake_information = "";
                if (initial_array == null || initial_array.Length == 0)
                {
                    input_is_correct = false; mistake_information = "Методу передан пустой или неинициализированный массив";
                    return null;
                }
                if (step_in_point < 1)
                {
                    input_is_correct = false; mistake_information = "Шаг усреднения не может быть равен " + step_in_point + " точек";
                    return null;
                }
                if (step_in_point > initial_array.Length)
                {
                    input_is_correct = false; mistake_information = "При длине массива " + initial_array.Length + " точек шаг усреднения не может быть равен " + step_in_point + " точек";
                    return null;
                }
                int ostatok;
                int number_of_full_steps = Math.DivRem(initial_array.Length, step_in_point, out ostatok);
                int number_of_steps_in_unzero_array = number_of_full_steps;// случай, когда остаток не равен нулю
                if (ostatok > 0) number_of_steps_in_unzero_array++;
                // Example: length 10 and step 4 give 2 full blocks, remainder 2 and
                // last_step_length 2. The last block is indices 6..9, averaged over 4 points.
                int last_step_length = step_in_point - ostatok;// длина шага, в котором по углу нет точки далее, чем точка нуля склонения. Сделано, чтобы у исходного массива были такие шаги, что в них были бы углы {-step_in_point, -step_in_point + 1, ... 0, ... width - step_in_point - 1}
                double[] unztero_averaged = new double[number_of_steps_in_unzero_array];// массив усредненных данных
                for (int i = 0; i < number_of_full_steps; i++)// усреднение входных данных по шагу step_in_point. Каждый элемент нового массива представляет собой  усредненную по шагу серию из step_in_point элементов исходного
                {// так получаются вытянутые в горизонталь прямоугольники. В некоторых из них лежит максимум
                    double sum = 0;
                    for (int j = i * step_in_point; j < (i + 1) * step_in_point; j++) sum += initial_array[j];
                    unztero_averaged[i] = sum / step_in_point;
                }
                if (number_of_full_steps != number_of_steps_in_unzero_array)
                {
                    double sum = 0;
                    for (int j = number_of_full_steps * step_in_point - last_step_length; j < number_of_full_steps * step_in_point + ostatok; j++) sum += initial_array[j];
                    unztero_averaged[number_of_steps_in_unzero_array - 1] = sum / step_in_point;
                }
                return unztero_averaged;
            }

            /// <summary>
            /// Centred moving average with the same output length as the input. Near the edges the
            /// window is cut off and divided by the points actually used, so edge values average
            /// fewer points.
            /// </summary>
            internal static double[] Moving_averaging (double[] initial_array, int step_in_point, out bool input_is_correct, out string mistake_information)// метод, сглаживает массив (выравнивает шум) скользящим усреднинием
            {
                input_is_correct = true; 
                mistake_information = "";
                if (step_in_point <= 0)
                {
                    input_is_correct = false; mistake_information = "Попытка вычислить скользящее среднее по " + step_in_point + " точкам. Число точек должно быть положительно.";
                    return null;
                }
                // A null array throws here before any check.
                if (step_in_point > initial_array.Length)
                {
                    input_is_correct = false; 
                    mistake_information = "Попытка сгладить массив длиной " + initial_array.Length + " точек скользящим усреднением по " + step_in_point + " точкам. ";
                    mistake_information += "Число точек для усреднения не должно превышать длины массива.";
                    return null;
                }
                double[] smoothing_array = new double[initial_array.Length];// сгладим-ка лучше с помощью скользящего среднего
                int half_left = 0; int half_right = 0;
                int ostatok;
                Math.DivRem(step_in_point, 2, out ostatok);
                if (ostatok != 0)
                { half_left = (step_in_point - 1) / 2;// если число точек, по которому высчитывается скользящее среднее, нечетно, то с учетом центральной точки по сторонам от неё будет выбрано (step_in_point - 1) / 2 точек. Например, при step_in_point равном 11 получится (11 - 1) / 2 = 5
                    half_right = half_left;
                }
                else
                {
                    half_left = step_in_point / 2;// если же число четное, то для симметрии выбирается одна непарная точка. Например, при step_in_point = 10 для симметрии перед непарной необходимо выбрать 10 / 2 = 5 точек слева и 10 / 2 - 1 = 4 точки справа
                    half_right = half_left - 1;
                }
                for (int i = 0; i < initial_array.Length; i++)
                {// расчет скользящего среднего по способу: относим i-ый отчет к отчетам с индексами из промежутка [i - half_left; i + half_right]. Чтобы не вылезти за пределы массива, смещаем края промежутка к центру на соответствующее краю количество точек
                    int left = i - half_left;
                    int right = i + half_right;
                    if (left < 0) left = 0;
                    if (right > initial_array.Length - 1) right = initial_array.Length - 1;
                    double sum = 0;
                    for (int o = left; o <= right; o++) sum += initial_array[o];
                    smoothing_array[i] = sum / (right - left + 1);// выведем новый массив
                }
                return smoothing_array;
            }

            /// <summary>
            /// Output[i] = input[i+step] - input[i]. The last step_in_point elements stay 0. No
            /// step checks are made, so a negative step throws.
            /// </summary>
            internal static double[] Difference_filter(double[] initial_array, int step_in_point)// фильтр, который поможет выделить топорики на записанной диаграмме от шумов
            {// фильтр к каждой точке пишет разницу с соседом, отстоящим на step_in_point
                double[] destination_array = new double[initial_array.Length];// из-за неуверенности в объектах массива и классах понадобились скобочки
                for (int i = 0; i < initial_array.Length - step_in_point; i++)// с 0 по (длина - step_in_point) пишется разница между i-ым и таким, у которого индекс больше на step_in_point
                {
                    destination_array[i] = initial_array[(i + step_in_point)] - initial_array[i];
                }
                return destination_array;
            }

            /// <summary>
            /// The window has quantity_point_in_window points taken every
            /// step_in_point_for_window_creating, centred on i. Past an array edge the last
            /// existing value on that side is repeated instead of wrapping round.
            /// </summary>
            internal static double[] Median_filter(double[] initial_array, int quantity_point_in_window, int step_in_point_for_window_creating, out bool input_is_correct, out string mistake_information)
            {// метод, используемый для поиска окон, похожих на окна излучения. Алгоритм: окном делают массив (предпочтительно нечетный) элементов, отстоящих друг от друга на шаг, равный step_in_point_for_window_creating (подряд идущие точки счищаются отстоящими на один). После чего окно сортируется и медианой диапазона становится серединное по значению из bla_array элемент. Если в диапазоне точек нечетное число, то симметрия будет полной и их диапазонка заменится одним этим элементом. Если порядок окна не выдерживается, в какую-то сторону берется больше точек  с учетом того, что вообще-то они закольцованны
                input_is_correct = true;
                mistake_information = "";
                if (quantity_point_in_window <= 0)// количество точек в окне. Ну куда в минус-ту
                {
                    input_is_correct = false;
                    mistake_information = "Задано количество точек в окне фильтрации, равное " + quantity_point_in_window + ". Значение должно быть положительным";
                    return null;
                }
                int ostatok;
                Math.DivRem(quantity_point_in_window, 2, out ostatok);// это для проверки того, чтобы входной параметр был нечетным
                if (ostatok == 0)
                {
                    input_is_correct = false;
                    mistake_information = "Задано количество точек в окне фильтрации, равное " + quantity_point_in_window + ". Значение должно быть нечетным";
                    return null;
                }
                if (step_in_point_for_window_creating <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "Задано, что точки, отбираемые для поиска медианы, должны отстоять друг от друга в исходном массиве на " + step_in_point_for_window_creating + " точек. Значение должно быть положительным (подряд идущие точки считаются отстоящими на одну)";
                    return null;
                }
                // The null check comes after the parameter checks, so a bad window parameter is
                // reported even when the array is also null.
                if (initial_array == null)
                {
                    input_is_correct = false; mistake_information = "Входной массив для медианной фильтрации не инициализирован";
                    return null;
                }
                double[] baskets_destination = new double[initial_array.Length];// создаем массив для записи полученных окон
                for (int i = 0; i < initial_array.Length; i++)
                {
                    double[] bla_bla_array = new double[quantity_point_in_window];// создается массив для записи элементов, на которых строится медиана
                    int counter = 0;
                    double priv = initial_array[i];
                    for (int j = 0; j >= -((quantity_point_in_window - 1) / 2); j--)// заполнение левой половины массива bla_bla_array (по возрастанию) 
                    {// если точек, расположенных левее центральной, нет, то берется последнее существующее значение
                        int koltso_j = i + j * step_in_point_for_window_creating;// закольцовывание
                        if (koltso_j >= 0) priv = initial_array[koltso_j];// если точка существует, то она и записывается. Иначе - дефолтное значение
                        bla_bla_array[counter] = priv;
                        counter++;
                    }
                    priv = initial_array[i];
                    for (int j = 1; j <= (quantity_point_in_window - 1) / 2; j++)// заполнение правой половины массива bla_bla_array (по убыванию) 
                    {
                        int koltso_j = i + j * step_in_point_for_window_creating;// закольцовывание
                        if (koltso_j < initial_array.Length) priv = initial_array[koltso_j];// если точка существует, то она и записывается. Иначе - дефолтное значение
                        bla_bla_array[counter] = priv;
                        counter++;
                    }
                    Array.Sort(bla_bla_array);
                    // The window size is odd, so the middle of the sorted window is the exact
                    // median.
                    baskets_destination[i] = bla_bla_array[(quantity_point_in_window - 1) / 2];// в точку с текущим номером записывается медиана:
                }
                return baskets_destination;
            }

            /// <summary>
            /// Vertex of the parabola through three points, assuming equal spacing x2 - x1 = x3 -
            /// x2. Equal y2 boundary values make the denominator 0.
            /// </summary>
            internal static double Parabola (double x1, double x2, double x3, double y1, double y2, double y3)
            {
                return x2 + (x2 - x1) / 2 * (y3 - y1) / (2 * y2 - y3  - y1);
            }

            /// <summary>
            /// Same calculation as Least_squares_method but with no length check. A y shorter than
            /// x throws, and equal x values make k non-finite.
            /// </summary>
            internal static void MNK_linear(double[] x, double[] y, out double k, out double b)// первый метод - метод наименьших квадратов
            {
                double sum_of_x = 0; foreach (double element in x) sum_of_x += element;// пишется сумма элементов x
                double middle_x = sum_of_x / x.Length;// высчитывается усредненный x
                double sum_x_square = 0; foreach (double element in x) sum_x_square += element * element;// пишется сумма квадратов элементов x
                double middle_x_square = sum_x_square / x.Length;// high school knowledge
                double dispersion_x = middle_x_square - middle_x * middle_x;// дисперсия x
                double sum_y = 0; foreach (double element in y) sum_y += element;// пишется сумма элементов y
                double middle_y = sum_y / x.Length;// среднее y
                double sum_x_y = 0; for (int i = 0; i < x.Length; i++) sum_x_y += x[i] * y[i];// пишется сумма элементов (x * y)
                double middle_x_y = sum_x_y / x.Length;// среднее (x * y)
                double ковариация = middle_x_y - middle_x * middle_y;
                k = ковариация / dispersion_x;
                b = middle_y - k * middle_x;
            }

            internal static void Svertka_from_Dallavo(double[] massiv, int interval_usredneniya, out int center)//вторая - метод свертки с учетом того, что данные познаются через призму диаграммы направленности.
            {
                center = 0;
                double x;// временная переменная
                ArrayList list_from_massiv = new ArrayList();// берется массив сигнала на входе. Создается список
                // Uses (Length-1)/interval full blocks. Example: length 100 and interval 10 give 9
                // blocks, so the last block is dropped.
                for (int i = 0; i < (massiv.Length - 1) / interval_usredneniya; i++)// усреднение элементов массива сигнала. На выходе - список
                {
                    x = 0;// временная переменная для нарезки входного сигнала на требуемые элементы
                    for (int j = 0; j < interval_usredneniya; j++)
                    {
                        x = x + massiv[i * interval_usredneniya + j] / interval_usredneniya;// записывается сумма усреднений
                    }
                    list_from_massiv.Add(x);// сумма одного косяка усреднений записывается в список
                }
                // список list_from_massiv - входной массив, усредненный по шагу interval_usredneniya

                double[] sinus = new double[17];// массив квадратов ДН
                for (int i = 0; i <= 7; i++)
                {
                    // 0.39269908169872414 is π/8, so i = 0..7 covers [-π, -π/8]. The centre at
                    // index 8 is set to 1 directly.
                    double y = -Math.PI + 0.39269908169872414 * i;// независимая переменная
                    sinus[i] = Math.Sin(y) / y * (Math.Sin(y) / y);// выражение sin^2(x) / x^2
                    sinus[16 - i] = sinus[i];// симметрия относительно центра
                }
                sinus[8] = 1;
                // закончилась нарезка массива диаграммы ДН2

                int fists_len = (massiv.Length - 1) / interval_usredneniya - 16; // длина массива, в котором нужно будет искать максимум скользящей суммы каждого "шага усреднения"
                ArrayList svertka = new ArrayList();// массив, в который будет записываться результат свертки
                for (int i = 0; i < fists_len; i++)// свертка
                {
                    x = 0;// временная переменная
                    for (int j = 0; j < 17; j++)
                    {
                        x = x + sinus[j] * (double)list_from_massiv[i + j];// обычная свертка, множим на синус первый элемент, второй и тд, и пишем результат
                    }
                    svertka.Add(x);
                }
                double max_svertka;
                int maximum_point = 0;
                max_svertka = (double)svertka[0];
                for (int i = 1; i < fists_len; i++)
                {
                    if (max_svertka < (double)(svertka[i]))
                    {
                        max_svertka = (double)svertka[i];
                        maximum_point = i;
                    }
                }
                // The vertex refinement needs both neighbours of the peak, so a peak on either
                // edge falls back to the middle of the array.
                if (maximum_point != 0 && maximum_point != fists_len - 1)// if the maximum is significant and is not on the edge
                {// через максимум свертки и две соседние точки проводится парабола, её вершина дает уточненный центр
                    double first_of_sweety = maximum_point - 1;// выбираем первую отстоящую точку
                    double first_val = (double)svertka[maximum_point - 1];
                    double second_of_sweety = maximum_point;// выбираем вторую точку - сам максимум
                    double second_val = (double)svertka[maximum_point];
                    double third_of_sweety = maximum_point + 1;
                    double third_val = (double)svertka[maximum_point + 1];
                    svertka.Clear();// очищаем массив свертки
                    double my_x_in_beta; double my_x_in_alpha;// коэффициенты параболы
                    my_x_in_alpha = (third_val - second_val - (second_val - first_val) * (third_of_sweety * third_of_sweety - second_of_sweety * second_of_sweety) / (second_of_sweety * second_of_sweety - first_of_sweety * first_of_sweety)) / (third_of_sweety - second_of_sweety - (third_of_sweety * third_of_sweety - second_of_sweety * second_of_sweety) * (second_of_sweety - first_of_sweety) / (second_of_sweety * second_of_sweety - first_of_sweety * first_of_sweety));
                    my_x_in_beta = (second_val - first_val - my_x_in_alpha * (second_of_sweety - first_of_sweety)) / (second_of_sweety * second_of_sweety - first_of_sweety * first_of_sweety);
                    // The vertex -alpha/(2*beta) is in averaged-block units. It is scaled back by
                    // the interval and moved to the block centre.
                    center = (int)(-interval_usredneniya * my_x_in_alpha / (2 * my_x_in_beta) + interval_usredneniya / 2);// вершина параболы, пересчитанная в точки входного массива
                    // 8 blocks is half of the 17-point pattern, which shifts the position from the
                    // convolution start to the pattern centre.
                    center = center + 8 * interval_usredneniya;// смещение на половину диаграммы направленности
                }
                if (maximum_point == 0 || maximum_point == fists_len - 1)
                {
                    center = (massiv.Length - 1) / 2;// по умолчанию считаем, что сигнал пришел в середину массива
                }
            }

        }
    }
}
