// Stand-in for the Platform Specifics asset (PlatformSpecifics, Platforms): a local position kept per platform.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum Platform
{
    Android,
    iOS
}

public static class Platforms
{
    public static Platform platform { get; set; } = Platform.Android;
}

public class PlatformSpecifics : MonoBehaviour
{
    [Serializable]
    public class LocalPosition
    {
        public Platform platform;
        public Vector3 localPosition;
    }

    public List<LocalPosition> localPositions = new List<LocalPosition>();

    public void ApplyLocalPosition(Platform platform)
    {
        LocalPosition entry = localPositions.Find(p => p.platform == platform);
        if (entry != null)
        {
            transform.localPosition = entry.localPosition;
        }
    }
}
