/*
 * About_source pairs a name with a list of text lines. Vulgar_fraction keeps a fraction reduced by
 * cancelling shared prime factors, with the sign stored apart from a nonnegative numerator and
 * denominator. Its constructor factors both parts with Factorization. Factorization finds primes
 * by trial division through Number_is_simple, which grows a shared list of primes, and
 * Number_is_simple_only_from_collection, which tests only against primes already known.
 */
namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        internal class About_source
        {
            internal string name;
            internal System.Collections.Generic.List<string> information;


            internal About_source(string name_in)
            {
                name = name_in;
                information = new System.Collections.Generic.List<string>();
            }
        }

        internal struct Vulgar_fraction
        {
            internal readonly int numerator, denominator;

            internal readonly Sign sign;

            internal enum Sign { Plus, Minus }


            /// <summary>
            /// A zero denominator sets input_is_correct false and leaves 0/0 with Plus.
            /// </summary>
            private Vulgar_fraction(
                int numerator_in,
                int denominator_in,
                out bool input_is_correct,
                out string mistake_information
            )
            {
                input_is_correct = true;
                mistake_information = "";
                numerator = 0;
                denominator = 0;
                sign = Sign.Plus;
                if (denominator_in == 0) { input_is_correct = false; mistake_information = "Знаменатель дроби не может быть равен нулю"; return; }

                // Exactly one part being negative gives Minus, so -1/-2 stays Plus.
                if (numerator_in < 0 || denominator_in < 0) { if ((numerator_in < 0) != (denominator_in < 0)) sign = Sign.Minus; numerator_in = System.Math.Abs(numerator_in); denominator_in = System.Math.Abs(denominator_in); }
                // A numerator of 1 cannot be reduced and is kept as given.
                if (numerator_in == 1) { numerator = numerator_in; denominator = denominator_in; return; }

                {
                    int remain;
                    System.Math.DivRem(numerator_in, denominator_in, out remain);
                    // A whole quotient gives denominator 1, so 6/3 gives 2/1 and 0/5 gives 0/1.
                    if (remain == 0) { numerator = numerator_in / denominator_in; denominator = 1; return; }
                }

                // Factorization is called with repetition true, so each prime appears as often as
                // it divides. 12/18 gives {2,2,3} and {2,3,3}, which cancel to 2/3.
                System.Collections.Generic.List<int> factors_num = Factorization(numerator_in, true);
                System.Collections.Generic.List<int> factors_den = Factorization(denominator_in, true);

                // Both factor lists are ascending. A match removes one factor from each and checks
                // the same numerator position again. The inner loop stops once a denominator
                // factor exceeds the numerator factor.
                for (int k = 0; k < factors_num.Count; k++)
                {
                    for (int w = 0; w < factors_den.Count; w++)
                    {
                        if (factors_num[k] == factors_den[w]) { factors_num.RemoveAt(k); factors_den.RemoveAt(w); k--; break; }
                        if (factors_den[w] > factors_num[k]) break;
                    }
                }

                numerator = 1;
                foreach (int factor in factors_num) numerator *= factor;


                denominator = 1;
                foreach (int factor in factors_den)  denominator *= factor;


            }

            /// <summary>
            /// Divides by the known primes in order. It returns true once a prime's square exceeds
            /// the number, and false with the first dividing prime and its index when one divides.
            /// If the list runs out before either, it sets there_is_result false. Numbers below 2
            /// return false with there_is_result true.
            /// </summary>
            internal static bool Number_is_simple_only_from_collection(
                int number,
                System.Collections.Generic.List<int> simple_number_collection,

                out bool there_is_result,
                out int? first_prime_factor,
                out int? first_prime_factor_index)
            {
                there_is_result = true;


                first_prime_factor = null;
                first_prime_factor_index = null;

                number = System.Math.Abs(number);
                if (number < 2) return false;

                if (simple_number_collection == null) simple_number_collection = new System.Collections.Generic.List<int>();
                for (int k = 0; k < simple_number_collection.Count; k++)
                {
                    if (System.Math.Pow(simple_number_collection[k], 2) > number) return true;
                    int remain;
                    System.Math.DivRem(number, simple_number_collection[k], out remain);
                    if (remain == 0) { first_prime_factor = simple_number_collection[k]; first_prime_factor_index = k; return false; }
                }

                there_is_result = false;
                return false;
            }

            /// <summary>
            /// When the known primes do not settle the question, odd candidates are tried past the
            /// last prime, and each prime found is appended to the caller's list. For 35 with {2,
            /// 3}, 5 is appended and divides, giving false with factor 5 and index 2. Setting step
            /// to 0 restarts the search from the new last prime.
            /// </summary>
            internal static bool Number_is_simple(
                int number,
                System.Collections.Generic.List<int> simple_number_collection,

                out int? first_prime_factor,
                out int? first_prime_factor_index)
            {
                bool there_is_result;

                bool result = Number_is_simple_only_from_collection(number, simple_number_collection, out there_is_result, out first_prime_factor, out first_prime_factor_index);
                if (there_is_result == true) return result;


                for (int step = 2; step < 10000; step += 2)
                {
                    int candidate = simple_number_collection[simple_number_collection.Count - 1] + step;
                    if (Number_is_simple_only_from_collection(candidate, simple_number_collection, out there_is_result, out first_prime_factor, out first_prime_factor_index) == true)
                    {
                        simple_number_collection.Add(candidate);
                        int remain;
                        System.Math.DivRem(number, candidate, out remain);
                        if (remain == 0) { first_prime_factor = candidate; first_prime_factor_index = simple_number_collection.Count - 1; return false; }
                        if (candidate * candidate > number) return true;
                        step = 0;
                    }
                }
                return false;
            }

            /// <summary>
            /// Returns prime factors in ascending order; repetition false keeps each prime once.
            /// The absolute value is used, so -12 gives 2, 2, 3. Zero and 1 give an empty list, and
            /// 2 and 3 give themselves.
            /// </summary>
            internal static System.Collections.Generic.List<int> Factorization(int number, bool repetition)
            {
                System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();

                number = System.Math.Abs(number);
                if (number < 2) return result;
                if (number < 4) { result.Add(number); return result; }

                System.Collections.Generic.List<int> simple_number_collection = new System.Collections.Generic.List<int>() { 2, 3
        };

                int? first_prime_factor, first_prime_factor_index;
                if (Number_is_simple(number, simple_number_collection, out first_prime_factor, out first_prime_factor_index) == true)

                { result.Add(number); return result; }

                result.Add(first_prime_factor.Value);

                int copy_number = number;

                // Divides out the smallest factor each round and adds the next smallest factor of
                // the quotient; a prime quotient is itself the last factor and ends the loop.
                for (int k = 0; k < 10000; k++)
                {
                    int factor = first_prime_factor.Value;
                    copy_number /= factor;
                    // For 12 the quotients are 6 and then 3. Since 3 is prime, it becomes the last
                    // factor, the result is 2, 2, 3, and the return below ends the loop.
                    if (Number_is_simple(copy_number, simple_number_collection, out first_prime_factor, out first_prime_factor_index) == true)
                        first_prime_factor = copy_number;
                    if (repetition)
                    {
                        result.Add(first_prime_factor.Value);
                    }
                    else
                    {
                        bool exist = false;
                        foreach (int known_factor in result) if (known_factor == first_prime_factor.Value) { exist = true; break; }
                        if (exist == false) result.Add(first_prime_factor.Value);
                    }
                    if (first_prime_factor.Value == copy_number) return result;
                }

                return result;
            }
        }
    }
}
