using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        public partial class Scintillating_source : Source
        {
            /// <summary>
            /// здесь представлен класс, который соответствует одному источнику, 
            /// описанному в виде строки из каталога
            /// </summary>
            internal partial class Scintillating_source_for_catalogue
            {
                /// <summary>
                /// Filter and averaging settings, with time-based values given in seconds.
                /// </summary>
                const double difference_filter_step_by_VS_SA_sec = 1.5;
                const double averaging_step_by_VS_SA_sec = 0.5;
                const int quantity_point_in_median_filter_window_by_VS_SA = 3;
                const double step_for_median_filter_window_creating_by_VS_SA_sec = 10;
                /// <summary>
                /// The sigma noise estimate is scaled by this coefficient when sigma was counted
                /// before filtering.
                /// </summary>
                const double coefficient_near_filtered_sigma_noise_in_case_sigma_count_before_filtration = 2.88;
                /// <summary>
                /// длина зоны, в которой параметры шума считаются идентичными для даной длины волны
                /// нужно для того, чтобы выделить зоны, относительно малых длинн волн.
                /// Установлено значение в полчаса. Зона для данного луча по склоению будет составлять
                /// 17 градусов. Принимая, что минимальное склонение в 10 градусов 21 минут,
                /// имеем минимальную длину волны, относящеюся к одному шуму 1.55 метра 
                /// </summary>
                const double lenght_of_zone_which_use_same_sigma_noise_value_sec = 1800;
                /// <summary>
                /// Adjacent constant-noise zones overlap by this many seconds.
                /// </summary>
                const double lehght_of_adjacent_zone_overlaping_sec = 300;
                const int coefficient_of_final_averaging_by_VS_SA_sec = 21;
                const double coefficient_within_sigma_and_R0 = 0.5;
                const double max_acceptable_source_lenght_exceeding_sec = 30;

                const int x_screen = 1625;
                const int y_screen = 500;
                /// <summary>
                /// название по каталогу B1950
                /// </summary>
                string name_B1950;
                /// <summary>
                /// прямое восхождение в секундах
                /// </summary>
                double a_from_observation_sec;
                /// <summary>
                /// склонение секакдах вида 90'30\30 - здесь только секунды 
                /// от начала градуса
                /// </summary>
                double d_from_observation_sec;
                int beam_number;
                double culmination_point_in_R;
                int culmination_point_in_initial_record;
                int zone_number;
                double R_norm_on_noise_sigma;
                string catalogue_string;
            }
        }


    }
}
