/*
 * Brings in the luggage pieces. Spawn copies a random shape prefab at this object's position,
 * tints it from the colour theme and makes it the controller's current shape. The new shape checks
 * its own spot in Start, so a spawn on a taken cell ends the round.
 */
using UnityEngine;

namespace Callarix.Tetris
{
    public class SpawnManager : MonoBehaviour
    {
        /// <summary>
        /// One prefab per piece, in ShapeType order (I, T, O, L, J, S, Z); each holds a Shape, a
        /// ShapeMovementController and its squares as children one unit apart.
        /// </summary>
        [SerializeField] private GameObject[] shapePrefabs;

        public void Spawn()
        {
            if (shapePrefabs == null || shapePrefabs.Length == 0)
            {
                Debug.Log("No luggage shapes to spawn");
                return;
            }

            int index = Random.Range(0, shapePrefabs.Length);
            GameObject shapeObject = Instantiate(shapePrefabs[index], transform.position, Quaternion.identity);
            // A template kept switched off in the scene gives a switched-off copy; the piece must run.
            shapeObject.SetActive(true);
            Shape shape = shapeObject.GetComponent<Shape>();
            shape.type = (ShapeType)(index % System.Enum.GetValues(typeof(ShapeType)).Length);

            // AssignRandomColor is private to Shape, so it is reached by message, as Unity allows.
            shapeObject.SendMessage("AssignRandomColor", SendMessageOptions.DontRequireReceiver);

            LuggageStackController.Instance.CurrentShape = shape;
        }
    }
}
