// Stand-in for the eeGames.Widget framework's Widget base class.
using UnityEngine;

namespace eeGames.Widget
{
    public class Widget : MonoBehaviour
    {
        public WidgetName Id;

        protected virtual void Awake() { }

        // Takes the widget off the stack and destroys it.
        public void DestroyWidget()
        {
            WidgetManager.Instance.Remove(this);
            Destroy(gameObject);
        }
    }
}
