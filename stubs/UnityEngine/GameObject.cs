using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public GameObject(string name) { throw new System.NotImplementedException(); }
        public Transform transform { get; }
        public bool activeSelf { get; }
        public bool activeInHierarchy { get; }
        public void SetActive(bool value) { throw new System.NotImplementedException(); }
        public T AddComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new System.NotImplementedException(); }
        protected GameObject() { }
    }
}
