// Stand-ins for the phone's devices: sound output prints a line for each sound it plays, and the
// Android side prints a line for each call. Neither device is on these machines.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("sound " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
        {
            Console.WriteLine("sound " + oneShot.name + " at volume " + volume * volumeScale);
        }
    }

    public class AndroidJavaObject
    {
        string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Call(string methodName)
        {
            Console.WriteLine("android " + className + "." + methodName + "()");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
