// Stand-in for the phone's camera roll (Android's photo gallery), which the game reaches through the Java class
// com.android.camera.CapturePhotoUtils (insertImage) by way of AndroidJavaClass: a picture put there is copied into
// the app's data folder (Application.persistentDataPath, StandIn.Player.DataPath), under CameraRoll/, named after
// its title.
using System;
using System.IO;

namespace UnityEngine
{
    public partial class AndroidJavaObject
    {
        static partial void Device(string member, object[] args, ref object answer)
        {
            if (member != "com.android.camera.CapturePhotoUtils.insertImage") return;
            // insertImage(contentResolver, path, title, description) answers where the picture now is.
            string folder = Path.Combine(Application.persistentDataPath, "CameraRoll");
            Directory.CreateDirectory(folder);
            string saved = Path.Combine(folder, args[2] + ".png");
            File.Copy((string)args[1], saved, true);
            Console.WriteLine("[CameraRoll] saved " + saved);
            answer = saved;
        }
    }
}
