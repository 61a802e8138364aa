 /*
  * Holds the art prefab transform a cutscene is tied to, assigned in the Unity inspector.
  */
 using UnityEngine;
 using Ark4;
 using Meow;

 public class Cutscene : MonoBehaviour
 {
     [Header("Notice:Please select the 'Cutscene' artistPrefab 's child object.(注:请选择其中一个'Cutscene'美术动画预设的子物体)")]
     /// <summary>
     /// 过场关联的美术动画预设
     /// </summary>
     public Transform artPrefab;
 }
