// Stand-in for HOTween: TweenParms, the properties a tween moves to.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal struct PropValue
        {
            public string name;
            public object value;
        }

        internal List<PropValue> props = new List<PropValue>();

        public TweenParms Prop(string propName, object endVal)
        {
            props.Add(new PropValue { name = propName, value = endVal });
            return this;
        }

        // The end value is set at once, so the curve has nothing to shape.
        public TweenParms Ease(EaseType easeType)
        {
            return this;
        }
    }
}
