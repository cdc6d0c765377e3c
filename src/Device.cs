/*
 * Classifies the main camera's aspect into a DeviceAspectRatio band and registers itself as
 * Collector.DeviceComponent at Start. It uses the same thresholds as
 * CoinsSlidingStore.AspectRatio.
 */
using UnityEngine;

public class Device : MonoBehaviour
{
    public DeviceAspectRatio aspectRatio;

    void Start()
    {
        Collector.DeviceComponent = this;
        // Kept as the result when the aspect is below 1.24 and no band matches.
        aspectRatio = DeviceAspectRatio.ratio_16x9;
        this.AspectRatio();
    }

    /// <summary>
    /// Takes the first threshold the aspect reaches, from widest to narrowest. 3:2 gives 1.5, which
    /// fails 1.59 and passes 1.45, so it becomes ratio_3x2. It runs only from Start, so a later
    /// aspect change is seen only if this is called again.
    /// </summary>
    public void AspectRatio()
    {
        float aspect = Camera.main.aspect;
        if (aspect >= 1.776f)
        {
            this.aspectRatio = DeviceAspectRatio.ratio_16x9;
        }
        else
            if (aspect >= 1.76f)
            {
                this.aspectRatio = DeviceAspectRatio.ratio_71x40;
            }
            else
                if (aspect >= 1.7f)
                {
                    this.aspectRatio = DeviceAspectRatio.ratio_17x10;
                }
                else
                    if (aspect >= 1.66f)
                    {
                        this.aspectRatio = DeviceAspectRatio.ratio_5x3;
                    }
                    else
                        if (aspect >= 1.59f)
                        {
                            this.aspectRatio = DeviceAspectRatio.ratio_16x10;
                        }
                        else
                            if (aspect >= 1.45f)
                            {
                                this.aspectRatio = DeviceAspectRatio.ratio_3x2;
                            }
                            else
                                if (aspect >= 1.33f)
                                {
                                    this.aspectRatio = DeviceAspectRatio.ratio_4x3;
                                }
                                else
                                    if (aspect >= 1.24f)
                                    {
                                        this.aspectRatio = DeviceAspectRatio.ratio_5x4;
                                    }
    }
}
