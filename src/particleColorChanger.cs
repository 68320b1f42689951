/*
 * Every frame, in edit mode too, copies each group's gradient into the color over lifetime of
 * every particle system in that group, so editing one gradient recolors the whole group.
 */
using UnityEngine;

[ExecuteInEditMode]

public class particleColorChanger : MonoBehaviour {



    [System.Serializable]
    public class colorChange
    {
        public string Name;
        public ParticleSystem[] colored_ParticleSystem;
        public Gradient customer_Gradient;




    };

    public colorChange[] colorChangeList;

    void Update()
    {
        for (int num_of_List = 0; num_of_List < colorChangeList.Length; num_of_List++)
        {
            for (int Numper=0;Numper< colorChangeList[num_of_List].colored_ParticleSystem.Length; Numper++)
            {
                var col = colorChangeList[num_of_List].colored_ParticleSystem[Numper].colorOverLifetime;
                col.color = colorChangeList[num_of_List].customer_Gradient;
            }
        }
    }
}
