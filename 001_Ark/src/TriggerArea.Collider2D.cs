using UnityEngine;

namespace Ark
{
    [RequireComponent(typeof(BoxCollider2D))]
    public partial class TriggerArea : MonoBehaviour
    {
        private string _playerTag = "Player";

        
        public void OnTriggerEnter2D(Collider2D collider)
        {
            if (collider == null)
            { 
                
                return;
            }

            if (!collider.CompareTag(_playerTag))
            {


                return;
            }
            TriggerAreaManager.Instance().OnTriggerEnter(this);

        }

        public void OnTriggerExit2D(Collider2D collider)
        {

            if (collider == null)
            {
                return;
            }

            if (!collider.CompareTag(_playerTag))
            {

                return;
            }

            TriggerAreaManager.Instance().OnTriggerExit(this);
           
        }

#if UNITY_EDITOR
        void OnDrawGizmos() {
            Color gizmosColor = new Color(0xf0 / 255f, 0f, 0f, 0x60 / 255f);

            Gizmos.color = gizmosColor;
            BoxCollider2D boxCollider1 = GetComponent<BoxCollider2D>();

             Gizmos.DrawWireCube(boxCollider1.transform.position, new Vector2(boxCollider1.size.x , boxCollider1.size.y ));
        }

#endif
    }
}
