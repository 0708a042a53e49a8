using System.Runtime.InteropServices;
using System.Text;

namespace Maca134.Arma.DllExport
{
    public sealed class DllExportWrapper
    {
        public static void RVExtension(
            StringBuilder output,
            int outputSize,
            [MarshalAs (UnmanagedType.LPStr)] string input)
        {
            output.Append(updatevision.Program.Invoke(input, outputSize));
        }
    }
}
