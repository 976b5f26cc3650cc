/*
 * Resizes a board cursor's collider and sprite to one of four preset shapes, picked by Type, and
 * sends a click on it to BoardController.instance.PressConfirm.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {
    public UISlicedSprite sprite;
    private int type;

    public int Type {
        get {
            return type;
        }
        set {
            // Collider and sprite take the same width and height: 0 is a 75 square, 1 is a 640 by
            // 75 strip, 2 is a 75 by 640 strip, and 3 is a 225 square. Any other value is stored,
            // but the sizes stay as they were.
            type = value;
            switch (type) {
                case 0:
                    (collider as BoxCollider).size = new Vector3(75, 75, -3);
                    sprite.transform.localScale = new Vector3(75, 75, 0);
                    break;
                case 1:
                    (collider as BoxCollider).size = new Vector3(640, 75, -3);
                    sprite.transform.localScale = new Vector3(640, 75, 0);
                    break;
                case 2:
                    (collider as BoxCollider).size = new Vector3(75, 640, -3);
                    sprite.transform.localScale = new Vector3(75, 640, 0);
                    break;
                case 3:
                    (collider as BoxCollider).size = new Vector3(225, 225, -3);
                    sprite.transform.localScale = new Vector3(225, 225, 0);
                    break;
            }           
        }
    }



    void OnClick () {
        BoardController.instance.PressConfirm ();
    }


}
