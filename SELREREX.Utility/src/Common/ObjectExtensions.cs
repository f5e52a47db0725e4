using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SELREREX.Utility.Common
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A deep copy made by runtime serialization, so the type must be [Serializable].
        /// </summary>
        public static T DeepClone<T>(this T obj)
        {
            if (obj == null)
            {
                return default(T);
            }
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, obj);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
