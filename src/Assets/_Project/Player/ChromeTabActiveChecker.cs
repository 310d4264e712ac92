/*
 * On a focus change, stores the new state in a static flag, then calls OnTabActiveStateChange on
 * every MonoBehaviour in the scene that implements the nested interface.
 */
using System.Linq;
using UnityEngine;

public class ChromeTabActiveChecker : MonoBehaviour
{
    public interface ChromeTabActiveChange
    {
        void OnTabActiveStateChange(bool state);
    }

    public static bool tabIsActive = true;

    private void OnApplicationFocus(bool focus)
    {
        // The flag is set before listeners run, so any listener that reads it sees the new state.
        tabIsActive = focus;
        foreach (var listener in FindObjectsOfType<MonoBehaviour>().OfType<ChromeTabActiveChange>())
        {
            listener.OnTabActiveStateChange(focus);
        }
    }
}
