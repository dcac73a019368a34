// Stand-in for AndroidJavaClass/AndroidJavaObject: the player is not Android, so they throw as off Android.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject: Java classes are available on Android only (" + className + ")");
        }

        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException(); }
        public void Call(string methodName, params object[] args) { throw new NotSupportedException(); }
        public T Get<T>(string fieldName) { throw new NotSupportedException(); }
        public T GetStatic<T>(string fieldName) { throw new NotSupportedException(); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
