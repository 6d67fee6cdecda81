/*
 * Game-logic state for the snake: fragment count, movement switches, distance to the finish and a
 * set of one-frame event flags. A controller passes in collisions and pickups, calls MyUpdate each
 * frame, reads the flags and then clears them with MyLateUpdate. SetTransform and finishTransform
 * must be assigned before GameStarted, which measures the starting distance and subscribes to the
 * effect events. Wall contact removes one fragment per period while the wall stands, and Revive
 * restores the fragments that wall took.
 */
using Framework.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
   public class SnakeModel : EffectListener, IUnbreakable, IDisposable
   {

      /// <summary>
      /// Count from the most recent AddFragments call, read together with fragmentAdded.
      /// </summary>
      public int numberOfNewFragments;

      private int numberOfFragments = 1;
      private int maxFragments = 10;
      /// <summary>
      /// Fragments taken by the current wall since CollisionWithWallBegin; Revive adds exactly this
      /// many back.
      /// </summary>
      private int lastDestroyedFragment = 0;

      private Transform snakeTransform;

      public Transform finishTransform;

      private Color bonusFragmentColor;


      /// <summary>
      /// Distance to the finish at GameStarted and the divisor for heroDistance; if the snake
      /// starts on the finish it is 0 and heroDistance becomes infinite or NaN.
      /// </summary>
      private float maxDistance;
      public float heroDistance;
      /// <summary>
      /// These flags last one frame: they are set during the frame and reset by MyLateUpdate,
      /// unlike the two move switches, which stay as set.
      /// </summary>
      public bool distanceChanged = false;

      public bool fragmentAdded = false;
      public bool fragmentRemoved = false;
      public bool horizontalMoveIsOn = false;
      public bool verticalMoveIsOn = false;
      public bool onDied = false;
      public bool onFinish = false;

      public bool rageEffectIsOn = false;
      public bool rageEffectIsEnd = false;

      private RageEffect rageEffect;

      /// <summary>
      /// At most one fragment is removed per MyUpdate call, so at 60 fps a wall takes one roughly
      /// every third frame.
      /// </summary>
      private float defFragmentPeriod = 0.05f;
      private float fragmentDeletePeriod;

      WallCell currentCollisionWall;

      /// <summary>
      /// Blocks REMOVE_FRAGMENT and KILL_SNAKE obstacles but not FALL.
      /// </summary>
      public bool unbreakable;

      List<Transform> collisionWithCells = new List<Transform>();

      public SnakeModel()
      {

      }

      public void SetMaxFramgnet(int _maxFragments) {
         maxFragments = _maxFragments;
      }
      /// <summary>
      /// The setter does not clamp, so the count can drop to 0 or below; CheckOnDie treats 0 or
      /// less as death.
      /// </summary>
      public int Fragments
      {
         set
         {
            numberOfFragments=value;
         }
         get
         {
            return numberOfFragments;
         }
      }

      public bool Unbreakable
      {
         get
         {
            return unbreakable;
         }
         set
         {
            unbreakable = value;
         }
      }


      /// <summary>
      /// Call once per level: each call adds another subscription of both handlers, and Dispose
      /// removes only one.
      /// </summary>
      public void GameStarted() {
         horizontalMoveIsOn = true;
         verticalMoveIsOn = true;
         maxDistance = Vector3.Distance(finishTransform.position, snakeTransform.position);
         OnEffectStarted += SnakeModel_OnEffectStarted;
         OnEffectFinished += SnakeModel_OnEffectFinished;
      }

      private void ActiveRageEffect() {
         // A new effect replaces any earlier one, and MyUpdate then updates only the newest.
         rageEffect = new RageEffect(this, 3);
         rageEffect.Activate();
      }

      /// <summary>
      /// Both handlers ignore the effect type, so any effect start or finish raised through
      /// EffectListener sets these flags.
      /// </summary>
      private void SnakeModel_OnEffectStarted(EffectTypes obj)
      {
         rageEffectIsOn = true;
      }

      private void SnakeModel_OnEffectFinished(EffectTypes obj)
      {
         rageEffectIsEnd = true;
      }

      public void SetTransform(Transform _snakeTransfotm) {
         this.snakeTransform = _snakeTransfotm;
      }

      public void GameFinished() {
         horizontalMoveIsOn = false;
         verticalMoveIsOn = false;
      }

      public Color GetBonusFramgentColor()
      {
         return bonusFragmentColor;
      }

      /// <summary>
      /// Only FINISH and RAGE have effects here, but every bonus is consumed by Use.
      /// </summary>
      public void GetBonus(Bonus bonus) {

         Bonus.BonusType type = bonus.GetBonusType();


         if (type == Bonus.BonusType.FINISH)
         {
            onFinish = true;
         }
         else if (type == Bonus.BonusType.RAGE)
         {
            ActiveRageEffect();
         }

         bonus.Use();
      }

      public void PickUpSnakeFragmet(SnakeFragment snakeFragment ) {

         // The color is read before Kill and later applied by the controller to the new view
         // fragments.
         bonusFragmentColor = snakeFragment.gameObject.GetComponent<Renderer>().material.color;

         AddFragments(snakeFragment.PickUp());

         snakeFragment.Kill();
      }

      /// <summary>
      /// Example: a wall took 5 fragments, so Revive destroys that wall, adds 5 back with
      /// fragmentAdded set, and resumes movement in both directions.
      /// </summary>
      public void Revive() {

         if (currentCollisionWall != null) {
            currentCollisionWall.Die();
            currentCollisionWall = null;
         }

         AddFragments(lastDestroyedFragment);

         lastDestroyedFragment = 0;

         verticalMoveIsOn = true;
         horizontalMoveIsOn = true;

      }

      /// <summary>
      /// Two calls in one frame add both counts to Fragments, but numberOfNewFragments keeps only
      /// the second.
      /// </summary>
      private void AddFragments(int _numberOfFragments)
      {
         fragmentAdded = true;

         numberOfNewFragments = _numberOfFragments;

         Fragments += _numberOfFragments;
      }

     

      public void CollisionWithWallBegin(WallCell _wallCell) {

        

         // With no fragments there is nothing to push against the wall, so the contact is ignored.
         if (Fragments <= 0)
         {
            return;
         }

         currentCollisionWall = null;
         // Resets the loss counter so that Revive restores only what this wall took.
         lastDestroyedFragment = 0;

         // The timer starts full, so the first fragment goes one period after contact.
         fragmentDeletePeriod = defFragmentPeriod;

         currentCollisionWall = _wallCell;

         // Forward motion stops while pushing against the wall; steering stays on.
         verticalMoveIsOn = false;

      }

      public void CollisionWithWallExit(WallCell _wallCell)
      {

         if (Fragments <= 0 && !_wallCell.isDie)
         {
            return;
         }
       
      }

      public void CollisionWithObstacle(Obstacle obstacle) {

         Obstacle.ObstacleType type = obstacle.GetObstacleType();

         if (!unbreakable)
         {
            if (type == Obstacle.ObstacleType.REMOVE_FRAGMENT)
            {
               Fragments--;
               CheckOnDie();
            }
            else if (type == Obstacle.ObstacleType.KILL_SNAKE)
            {
               onDied = true;
            }
         }

         // FALL kills even when unbreakable is set.
         if (type == Obstacle.ObstacleType.FALL)
         {
            onDied = true;
         }

         obstacle.Use();
      }

      private void CheckOnDie()
      {
         if (Fragments <= 0)
         {
            onDied = true;
         }
         else
         {
            // fragmentRemoved is set only while fragments remain; the last loss reports onDied
            // instead.
            fragmentRemoved = true;
         }
      }

      /// <summary>
      /// Example: with 3 fragments and a wall that does not die, three periods remove three
      /// fragments; the third sets onDied and leaves Fragments at 0, so later calls skip the wall
      /// block.
      /// </summary>
      public void MyUpdate() { 

         if (currentCollisionWall != null && Fragments>0)
         {

            fragmentDeletePeriod -= Time.deltaTime;
            if (fragmentDeletePeriod <= 0)
            {
               Fragments--;
               currentCollisionWall.OnCollision();
               CheckOnDie();
               lastDestroyedFragment++;
               fragmentDeletePeriod = defFragmentPeriod;
            }


            // When the wall dies, forward motion resumes; steering was never stopped by the wall.
            if (currentCollisionWall.isDie)
            {
               currentCollisionWall = null;
               verticalMoveIsOn = true;
            }

         }

         // Both switches are off before GameStarted and after GameFinished, which also keeps the
         // division by maxDistance from running before it is set.
         if (!horizontalMoveIsOn && !verticalMoveIsOn)
         {
            return;
         }

         if (rageEffect != null)
         {
            rageEffect.MyUpdate();
         }

         // Example: started 100 units from the finish and now 25 away gives 0.25, so the value
         // falls toward 0.
         heroDistance = Vector3.Distance(finishTransform.position, snakeTransform.position) / maxDistance;
         distanceChanged = true;
      }

      /// <summary>
      /// The move switches are deliberately left out, so they persist across frames.
      /// </summary>
      public void MyLateUpdate() {
         onDied = false;
         onFinish = false;
         fragmentAdded = false;
			rageEffectIsOn = false;
         rageEffectIsEnd = false;
			fragmentRemoved = false;
         distanceChanged = false;
      }

      public override void Dispose()
      {
         snakeTransform = null;
         finishTransform = null;

         // Removes one pair of the handlers added by GameStarted.
         OnEffectStarted -= SnakeModel_OnEffectStarted;
         OnEffectFinished -= SnakeModel_OnEffectFinished;
      }
   }

}
