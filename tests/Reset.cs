using UnityEngine;

// Each test starts from a new install: no saved settings, the device flat and Fire1 up.
public abstract class Reset
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one.
    /// </summary>
    protected Reset()
    {
        PlayerPrefs.DeleteAll();
        Input.acceleration = Vector3.zero;
        Input.fire1 = false;
    }
}
