namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        // PLACEHOLDER-BEGIN
        private void InitializeComponent() { }
        // PLACEHOLDER-END
    }
}
