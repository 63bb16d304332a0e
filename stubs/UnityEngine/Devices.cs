// Stand-ins for Unity's audio output, its UI Image and the Android activity with its ad SDK, not Unity's
// or Android's code: what would be heard or asked of the activity is printed; nothing is played, drawn,
// shown or answered.
using System;

namespace UnityEngine
{
    public class AudioClip
    {
        public string name;

        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() { Console.WriteLine("AudioSource plays " + clip?.name); }

        public void Stop() { Console.WriteLine("AudioSource stops"); }

        public void PlayOneShot(AudioClip clip) { Console.WriteLine("AudioSource plays once " + clip?.name); }
    }

    public class AndroidJavaObject
    {
        private readonly string name;

        public AndroidJavaObject(string name) { this.name = name; }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(name + "." + fieldName); }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float fill = 1f;

        // Kept between 0 and 1, as Unity keeps it.
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}
