/*
 * Unity view of the snake: it moves the head, lays the trailing fragment objects along a recorded
 * path, and stores collision and trigger contacts in properties for a controller to read. Physics
 * callbacks write the contact properties and MyLateUpdate clears them, so between two late updates
 * they hold at most the latest contact of each kind. AddFragment and RemoveFragment change both
 * lists together, and Start adds the head position, so fragmentPositions normally holds one entry
 * more than fragmentList. Index 0 is the newest path point, and fragment i sits between points i+1
 * and i.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Common;
using Framework.Common;
using Framework.Common.Camera;

namespace Common
{
   public class SnakeView : BaseBehavior
   {


      [SerializeField]
      private Transform aroundPoint;

      [SerializeField]
      private GameObject fragmentPrefab;

      [SerializeField]
      private Camera3DFollow heroCamera;

      public Transform finishTransform;

      /// <summary>
      /// Spawn point of the last created fragment; it starts at the zero vector, so the first
      /// fragment goes to z -0.48 wherever the head is.
      /// </summary>
      private Vector3 lastFragmentCords;

      private float lastMouseXValue;

      private Vector3 moveDirection;

      private float horizontalSpeed;

      private float verticalSpeed;

      private Transform snakeHead;

      [SerializeField]
      private Transform rotationRoot;

      [SerializeField]
      private float fragmentDiameter;

      [SerializeField]
      private List<Transform> fragmentList = new List<Transform>();

      [SerializeField]
      private List<Vector3> fragmentPositions = new List<Vector3>();

      /// <summary>
      /// Each new fragment is placed 0.48 units lower on z than the previous spawn point.
      /// </summary>
      private float fragmentOffsets = -0.48f;

      public Obstacle Obstacle
      {
         get;
         private set;
      }

      public Bonus Bonus {
         get;
         private set;
      }

      public SnakeFragment SnakeFragment {
         get;
         private set;
      }

      public WallCell wallCellEnter {
         get;
         private set;
      }

      public WallCell wallCellExit {
         get;
         private set;
      }

      protected override void Start()
      {
         base.Start();
         snakeHead = transform;

         // Seeds the path; HorizontalMove reads fragmentPositions[0] and would throw on an empty
         // list.
         fragmentPositions.Add(snakeHead.position);

         heroCamera.SetTarget(snakeHead);
      }

      public void SetHorizontalSpeed(float _hSpeed, float _maxhSpeed)
      {
         horizontalSpeed = _hSpeed;

      }

      public void SetVerticalSpeed(float _vSpeed, float _maxvSpeed)
      {
         // Example: base 10, level 10, max 20 gives 10 + 1 × 1.5 = 11.5; level 1 adds nothing
         // because log10(1) is 0, and the max caps the result.
         verticalSpeed = Mathf.Min(_vSpeed + Mathf.Log10(GlobalVars.currentLevel) * 1.5f, _maxvSpeed);
         GlobalVars.gameSpeed = verticalSpeed;
      }

      public Transform GetTransform() {
         return CachedTransform;
      }

      public void AddFragment(int numberOfFragments, Color fragmentColor)
      {

         for (int i = 0; i < numberOfFragments; i++) {
            Transform newFragment = Instantiate(fragmentPrefab).transform;
            // Instantiated without a parent, so localPosition is the world position; each fragment
            // is offset from the previous spawn, not from the head.
            newFragment.localPosition = new Vector3(lastFragmentCords.x, lastFragmentCords.y, lastFragmentCords.z + fragmentOffsets);
            lastFragmentCords = newFragment.localPosition;

            newFragment.GetComponent<Renderer>().material.color = fragmentColor;

            fragmentList.Add(newFragment);
            // One path point per fragment keeps the two lists in step until HorizontalMove
            // rewrites the path.
            fragmentPositions.Add(newFragment.position);
         }
      }

      /// <summary>
      /// Needs at least one fragment, because an empty list makes fragmentList[0] throw.
      /// </summary>
      public void RemoveFragment() {

         // The second fragment takes the first one's pose before the first is destroyed, so no gap
         // opens at the front of the chain.
         SetupNewSnakeHead();

         Transform getFragment = fragmentList[0];

         fragmentList.RemoveAt(0);
         // Dropping the newest point with the front fragment keeps each remaining fragment paired
         // with its neighbouring points.
         fragmentPositions.RemoveAt(0);
         Destroy(getFragment.gameObject);
      }

      private void SetupNewSnakeHead() {

         if (fragmentList.Count < 2) {
            return;
         }
         fragmentList[1].rotation = fragmentList[0].rotation;
         fragmentList[1].position = fragmentList[0].position;
      }

      /// <summary>
      /// Only a first touch in the Moved phase counts, so mouse input without touches never steers.
      /// </summary>
      private bool CheckOnDrag() {

         if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
               return true;
            }
         }

         return false;
      }

      public void HorizontalMove()
      {

         float angle = 0;

         if (CheckOnDrag()) {

            // The horizontal input delta is scaled into an angle in degrees, then rotationRoot
            // turns by it about the world z axis.
            angle = Input.GetAxis("Mouse X") *  horizontalSpeed * Time.smoothDeltaTime;

            rotationRoot.rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * rotationRoot.rotation;

            var lastSnakeHeadPosition = snakeHead.position + new Vector3(angle, 0, 0) * Time.smoothDeltaTime;
            // The head's x changes only if the predicted x lies between 14.9 and 16.2, and then by
            // half the predicted step; for example, angle 4 and smoothDeltaTime 0.02 predict 0.08
            // and apply 0.04.
            if (lastSnakeHeadPosition.x > 14.9 && lastSnakeHeadPosition.x < 16.2)
            {
               snakeHead.position += new Vector3(angle / 2f, 0, 0) * Time.smoothDeltaTime;
            }

         }


         // Example: with diameter 0.5 and distance 0.7, a point is added 0.5 toward the head,
         // distance becomes 0.2, and each fragment sits 40% of the way from point i+1 to point i.
         var distance = (snakeHead.position - fragmentPositions[0]).magnitude;
         if (distance > fragmentDiameter)
         {
            Vector3 direction = (snakeHead.position - fragmentPositions[0]).normalized;

            // Only one point is added per call; if the head gets more than two diameters ahead, t
            // exceeds 1 and Vector3.Lerp clamps it, so fragments stop at the path points.
            fragmentPositions.Insert(0, fragmentPositions[0] + (direction * fragmentDiameter));

            fragmentPositions.RemoveAt(fragmentPositions.Count - 1);
            distance -= fragmentDiameter;
         }

         for (int i = 0; i < fragmentList.Count; i++)
         {
            // Requires fragmentPositions to hold more entries than fragmentList, or i + 1 goes out
            // of range.
            fragmentList[i].position = Vector3.Lerp(fragmentPositions[i + 1], fragmentPositions[i], distance / fragmentDiameter);
         }

      }

      public void VerticalMove() {
         // Space.World moves the head along world z whatever its rotation.
         snakeHead.Translate(new Vector3(0, 0, verticalSpeed * Time.smoothDeltaTime), Space.World);
      }
    
      /// <summary>
      /// Each contact is reported once, because the controller reads it in Tick before this clears
      /// it.
      /// </summary>
      public void MyLateUpdate() {
         Obstacle = null;
         Bonus = null;
         wallCellEnter = null;
         SnakeFragment=null;
         wallCellExit = null;
      }

      private void OnCollisionEnter(Collision collision)
      {
         // Any collision overwrites Obstacle, so a collider without an Obstacle component resets
         // it to null.
         Obstacle = collision.gameObject.GetComponent<Obstacle>();
      }

      private void OnTriggerExit(Collider other)
      {
         // As with collisions, leaving a trigger without a WallCell resets wallCellExit to null.
         wallCellExit = other.gameObject.GetComponent<WallCell>();
      }

      private void OnTriggerEnter(Collider other)
      {

         // A Ground-tagged trigger moves aroundPoint to that object's position.
         if (other.tag == "Ground") {
            aroundPoint.transform.position = other.transform.position;
         }
         
         // A collider without one of these components keeps the value set earlier in the same
         // frame.
         Bonus bonus = other.gameObject.GetComponent<Bonus>();
         if (bonus != null) {
            Bonus = bonus;
         }
         SnakeFragment snakeFragment = other.gameObject.GetComponent<SnakeFragment>();
         if (snakeFragment != null) {
            SnakeFragment = snakeFragment;
         }
         WallCell wallCell = other.gameObject.GetComponent<WallCell>();
         if (wallCell != null) {
            wallCellEnter = wallCell;
         }
      }

      public void Die() {
       
      }

      private void OnDestroy()
      {
         // Only the references are dropped; the fragment objects are not destroyed here.
         fragmentList.Clear();
      }
   }
}
