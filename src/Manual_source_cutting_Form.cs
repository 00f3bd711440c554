// PLACEHOLDER-BEGIN
namespace Big_and_useful_program_Windows_6
{
    public partial class Manual_source_cutting_Form : System.Windows.Forms.Form
    {
    }
}
// PLACEHOLDER-END
