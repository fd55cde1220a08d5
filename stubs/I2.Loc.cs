// Stand-in for I2 Localization: one language, in which a term's text is the term itself.

using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        /// <summary>Puts the term's text into the label on this object.</summary>
        public void SetTerm(string primary) => GetComponent<UILabel>().text = primary;
    }
}
