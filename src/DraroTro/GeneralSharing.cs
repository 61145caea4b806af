namespace DraroTro
{
    using UnityEngine;
    using System.Collections;
    using System;

    public class GeneralSharing : MonoBehaviour
    {
        private GeneralSharingHandler handler;

        void Awake()
        {
#if UNITY_EDITOR
            this.handler = new GeneralSharingiOSHandler();
#elif UNITY_ANDROID
            this.handler = new GeneralSharingAndroidBridge();
#elif UNITY_IOS
            this.handler = new GeneralSharingiOSHandler();
#endif
        }

        public void ShareMessage(string message)
        {
            StartCoroutine(this.handler.ShareText(message));
        }

        public void OnShareTextWithImage(Texture2D image, string message)
        {
            string date = DateTime.Now.ToString("dd-MM-yy");
            byte[] bytes = image.EncodeToPNG();
            string imagePath = Application.persistentDataPath + "/screenShot-" + date + ".png";

            System.IO.File.WriteAllBytes(imagePath, bytes);
            StartCoroutine(this.handler.ShareTextAndImage(imagePath, message));
        }
    }

    public interface GeneralSharingHandler
    {
        IEnumerator ShareText(string message);

        IEnumerator ShareTextAndImage(string imagePath, string message);
    }

    public class GeneralSharingiOSHandler : GeneralSharingHandler
    {
        public IEnumerator ShareText(string message)
        {
            yield return null;
        }

        public IEnumerator ShareTextAndImage(string imagePath, string message)
        {
            yield return null;
        }
    }

    public class GeneralSharingAndroidBridge : GeneralSharingHandler
    {
        public IEnumerator ShareText(string message)
        {
            yield return new WaitForEndOfFrame();

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        public IEnumerator ShareTextAndImage(string imagePath, string message)
        {
            yield return new WaitForEndOfFrame();

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "image/*");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", imagePath);
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
            bool fileExist = fileObject.Call<bool>("exists");

            if (fileExist)
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            }
                
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

    }
}
