// Stand-ins for Unity's UI (nothing drawn) and Cinemachine (unused).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace Cinemachine { }
