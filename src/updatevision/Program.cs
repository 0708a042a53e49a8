using System;
using System.Net;
using System.IO;
using System.Text;
using System.Reflection;

namespace updatevision
{
    public class Program
    {
        static bool IsFileReadOnly(string FileName)
        {
            //Создаём экземпляр класса информации о файле
            FileInfo fi = new FileInfo(FileName);
            return fi.IsReadOnly;
        }

        static readonly string currentFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        static string OrigFileName = "vision.dll";
        static string OrigFilePath = Path.Combine(currentFolder, OrigFileName);
        

        static string Main()
        {
            if (File.Exists(OrigFilePath) && IsFileReadOnly(OrigFilePath)) return String.Format("{0:[dd.MM.yyyy][HH:mm:ss]} {1} is ReadOnly. Can not update DLL file.", DateTime.Now, OrigFileName);
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                WebClient webClient = new WebClient();
                webClient.Headers.Clear();
                webClient.Headers.Add("user-agent", "valdeRia UpdateVision");
                byte[] NewData = webClient.DownloadData((Environment.GetEnvironmentVariable("UPDATEVISION_URL") ?? "https://api03.valderia.example/") + OrigFileName);
                webClient.Dispose();
                if (NewData.Length > 9001)
                {
                    File.WriteAllBytes(OrigFilePath, NewData);
                    return String.Format("{0:[dd.MM.yyyy][HH:mm:ss]} Downloaded and installed new {1}", DateTime.Now, OrigFileName);
                }
                if (NewData.Length == 0) return String.Format("{0:[dd.MM.yyyy][HH:mm:ss]} No Dll update needed. You already have the latest version.", DateTime.Now);
                else return String.Format("{0:[dd.MM.yyyy][HH:mm:ss]} {1}", DateTime.Now, Encoding.UTF8.GetString(NewData));
            }
            catch (Exception ex)
            {
                return String.Format("{0:[dd.MM.yyyy][HH:mm:ss]} Error updating valdeRia DLL: {1}", DateTime.Now, ex.Message);
            }
        }

        public static string Invoke(string input, int maxSize)
        {
            OrigFileName = "vision.dll";
            OrigFilePath = Path.Combine(currentFolder, OrigFileName);
            if (Environment.Is64BitProcess)
            {
                OrigFileName = "vision_x64.dll";
                OrigFilePath = Path.Combine(currentFolder, OrigFileName);
            }
            return Main();
        }
    }
}
