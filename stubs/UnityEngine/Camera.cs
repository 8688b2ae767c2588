using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main { get; }
        public Ray ScreenPointToRay(Vector3 position) { throw new System.NotImplementedException(); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { throw new System.NotImplementedException(); }
    }
}
