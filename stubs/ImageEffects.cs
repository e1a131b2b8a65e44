// Stand-in for the Standard Assets image effect ColorCorrectionCurves
// (UnityStandardAssets.ImageEffects). There is no renderer here: it holds whether it is enabled and
// which dimension's colours it would grade the camera with.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
        public enum Dimension { Reality, Blue, Red, Yellow }

        public Dimension currentDimension;
    }
}
