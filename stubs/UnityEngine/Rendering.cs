// A plain stand-in for the Unity engine, not the engine: a volume whose profile holds overrides,
// and the colour adjustments override that the day clock tints.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour
    {
        public VolumeProfile profile;
    }

    public class VolumeComponent { }

    public class VolumeProfile
    {
        readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent, new()
        {
            var component = new T();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class ColorParameter
    {
        public Color value;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ColorAdjustments : VolumeComponent
    {
        public ColorParameter colorFilter = new ColorParameter { value = new Color(1, 1, 1) };
    }
}
