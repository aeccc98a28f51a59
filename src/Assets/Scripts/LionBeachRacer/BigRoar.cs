/*
 * When the roar's trigger touches any collider tagged "Bad" that carries an Enemy component, that
 * enemy's OnDeath is started.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class BigRoar : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.tag == "Bad" && collision.GetComponent<Enemy>() != null)
            {
                collision.GetComponent<Enemy>().OnDeath();
            }
        }
    }
}
