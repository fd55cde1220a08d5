/*
 * Holds an array of character sprites for other components to read.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class CharactersManager : MonoBehaviour
{
    public Sprite[] selectionCharacters;
}
