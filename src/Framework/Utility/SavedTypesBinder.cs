using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Framework.Utility
{
    /// <summary>
    /// Lets a BinaryFormatter read back only the types that save files hold: this project's own,
    /// primitives, strings, System.Type values, arrays and the generic lists and dictionaries of these.
    /// </summary>
    public class SavedTypesBinder : SerializationBinder
    {
        static readonly Type[] collections = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition() };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);

            if (type == null || !IsSaved(type))
            {
                throw new SerializationException("A save file may not hold the type " + typeName + ".");
            }

            return type;
        }

        static bool IsSaved(Type type)
        {
            if (type.IsArray)
            {
                return IsSaved(type.GetElementType());
            }

            if (type.IsGenericType)
            {
                return collections.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsSaved);
            }

            return type.IsPrimitive || type == typeof(string) || type == typeof(object) || type == typeof(Type)
                || type.FullName == "System.UnitySerializationHolder" || type.Assembly == typeof(SavedTypesBinder).Assembly;
        }
    }
}
