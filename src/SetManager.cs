using System.Collections.Generic;
using UnityEngine;

public class SetManager
{
    public static readonly SetManager Instance = new SetManager();
    // the sources that the sound setting governs
    public List<AudioSource> audioList = new List<AudioSource>();
}
