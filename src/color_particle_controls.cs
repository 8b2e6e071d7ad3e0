using System.Collections;using UnityEngine;public class color_particle_controls : MonoBehaviour {void Start () {}    void Update () {}}
