/*
 * Holds a static instance set in Awake and starts Social API authentication, which passes the
 * success flag to the caller's callback.
 */
using System;
using UnityEngine;

public class CLoginManager : MonoBehaviour {

    public static CLoginManager s_oLoginManager;

    void Awake() {
        s_oLoginManager = GetComponent<CLoginManager>();
    }

    private void _initGoogle() {
    }

    public void access(Action<bool> myCallback) {
        Social.localUser.Authenticate(myCallback);
    }
}
