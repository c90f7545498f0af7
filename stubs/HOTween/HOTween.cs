// Stand-in for HOTween: HOTween.To sets the tweened properties to their end values at once.
using System;
using System.Reflection;

namespace Holoville.HOTween
{
    public class HOTween
    {
        public static void To(object target, float duration, TweenParms parms)
        {
            foreach (TweenParms.PropValue prop in parms.props)
            {
                PropertyInfo property = target.GetType().GetProperty(prop.name);
                if (property != null)
                {
                    property.SetValue(target, Convert.ChangeType(prop.value, property.PropertyType), null);
                }
                else
                {
                    FieldInfo field = target.GetType().GetField(prop.name);
                    field.SetValue(target, Convert.ChangeType(prop.value, field.FieldType));
                }
            }
        }

        // Tweens end when they start, so none is left to stop.
        public static void Kill()
        {
        }

        public static void Kill(object target)
        {
        }
    }
}
