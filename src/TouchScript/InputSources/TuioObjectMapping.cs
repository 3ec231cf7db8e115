/*
 * Serializable record pairing an integer Id with a string Tag.
 */
using System;
using UnityEngine;

namespace TouchScript.InputSources
{
    [Serializable] public class TuioObjectMapping
    {
        public int Id;
        public string Tag;
    }
}
