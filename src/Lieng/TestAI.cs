using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Lieng
{
    /// <summary>
    /// Test component: builds a hand from the three Inspector values; the loop does nothing.
    /// </summary>
    public class TestAI : MonoBehaviour
    {
        public int x;
        public int y = 1;
        public int z = 2;
        // Start is called before the first frame update
        void Start()
        {
            ObscuredVector3 check = new Vector3(x, y, z);
            for (int i = 0; i < 1000; i++)
            {
            }
        }
    }
}
