// Stand-in for Unity's UI, scene loading, TextMeshPro text and the render pipeline's volume and lens
// distortion. Written from the callers in src/, not from the engine or its packages.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame, by the builder registered under this name.</summary>
        public static void LoadScene(string name) => Host.pending = name;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }

    public class RawImage : Component
    {
        public Texture texture;
        public Color32 color = new Color32(255, 255, 255, 255);
    }
}

namespace TMPro
{
    public class TMP_Text : Component { public string text = ""; }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent { }

    public class ClampedFloatParameter
    {
        public float value;

        public void Override(float x) => value = x;
    }

    public class VolumeProfile
    {
        public readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Component { public VolumeProfile profile = new VolumeProfile(); }
}

namespace UnityEngine.Rendering.Universal
{
    public class LensDistortion : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(); }
}
