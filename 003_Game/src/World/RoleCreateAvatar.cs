/*
 * Builds a standalone player model for role creation and preview, either from a job and sex
 * resource or from an item list. Each setup destroys the previous entity, creates a new one with
 * this object as its listener, and reapplies the stored transform and visibility. Renderers are
 * switched off as each component loads and switched back on together when the whole entity is
 * loaded. At that point the show animation and audio play and onEntityLoadComplete is raised.
 * Hiding moves the entity far below the origin, dragging spins it around the vertical axis, and
 * trigger 1 shakes the camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.Utility;
using Module;
using Engine.Render;
using Data;
using Engine;
using World.AoI;

namespace World
{
    public class RoleCreateAvatar : IEntityListener, IEntityTriggerListener,IEntityColliderListener
    {
        #region Define
        /// <summary>
        /// The delta value when rotate the avatar.
        /// </summary>
        private const float rotateDeltaScale = 1.0f;

        #endregion

        #region Private Members
        /// <summary>
        /// The avatar entity.
        /// </summary>
        private Entity entity;
        /// <summary>
        /// The animation for the avatar.
        /// </summary>
        private Animation avatarModelAnimator;
        /// <summary>
        /// The transform will attached to for position and rotation of the avatar.
        /// </summary>
        private Transform avatarTransform = null;
        /// <summary>
        /// Indicate whether need to show the create animation.
        /// </summary>
        private bool showCreate;
        /// <summary>
        /// The fx for the showing.
        /// </summary>
        private string effectFX;
        /// <summary>
        /// The audio the role speake when showing.
        /// </summary>
        private string audio;
        /// <summary>
        /// Whether the entity is loaded or not.
        /// </summary>
        private bool m_isEntityLoaded = false;
        /// <summary>
        /// Whether need to show the avatar
        /// </summary>
        private bool m_isAvatarVisible = false;
        /// <summary>
        /// The position used to hide the avatar.
        /// </summary>
        private static readonly Vector3 InvisiblePosition=new Vector3(0f,-1000f,0f);
        #endregion

	    #region Public Methods
	
	
        /// <summary>
        /// Setup the show avatar for role create and preview.
        /// Use avatar resources and transform.position as positions.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="sex"></param>
        /// <param name="showAudio"></param>
        public void SetupShowAvatar(int job, int sex, string showAudio)
        {
            DestroyAvatar();

            audio = showAudio;
            effectFX = GlobalStringData.ROLE_CREATE_SHOWFX[job];
            
            entity = EntityManager.Instance().CreateEntity("Model/PlayerRoot", null);
            entity.SetListener(this);
            entity.SetFullLoad(true);
            entity.SetColliderListener(this);
            entity.SetTriggerListener(this);
            SetTransform(avatarTransform);
            SetVisible(m_isAvatarVisible);

            entity.Load(GetResourcePath(job, sex), 0);
        }

        /// <summary>
        /// Setup the avatar use the items.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="sex"></param>
        /// <param name="items"></param>
        /// <param name="bDressMode"></param>
        public void SetupAvatarByItems(ushort job, ushort sex, List<ushort> items, bool bDressMode, ushort wingLevel, ushort gemLevel)
        {
            DestroyAvatar();

            entity = EntityManager.Instance().CreateEntity("Model/PlayerRoot", null);
            entity.SetListener(this);
            entity.SetColliderListener(this);
            SetTransform(avatarTransform);
            SetVisible(m_isAvatarVisible);

            entity.AddPartials("M_SKELETON", GetAvatarPath(job, sex), 4);

            List<ushort> itemsList = new List<ushort>();
            AvatarHelper.StandardizedAvatarItemList(items, itemsList);

            // Dress mode needs bDressMode, at least 12 entries and a nonzero slot 11. Example:
            // itemsList[11] = 300 gives every dress part the item 300, while the other avatar
            // slots keep their own items.
            bool bTransformerDressMode = bDressMode && itemsList.Count >= 12 && itemsList[11] != 0;
            if (bTransformerDressMode)
            {
                uint value = itemsList[11];
                for (int i = 0; i < itemsList.Count; ++i)
                {
                    if (!AvatarHelper.IsAvatarSlot(i))
                        continue;
                    if (AvatarHelper.IsDressPart(i))
                    {
                        AvatarHelper.ChangeAvatar(entity, i, value, sex, job);
                    }
                    else
                    {
                        AvatarHelper.ChangeAvatar(entity, i, itemsList[i], sex, job);
                    }
                }
            }
            else
            {
                AvatarHelper.ChangeAvatars(entity, sex, job, itemsList);
            }
            

            AvatarHelper.ChangeWing(entity, job, sex, wingLevel);
            AvatarHelper.ChangeGemDisplay(entity, job, gemLevel);
        }

        /// <summary>
        /// Position and rotation are copied once; later moves of the transform are not followed
        /// until this or SetVisible(true) runs again.
        /// </summary>
        public void SetTransform(Transform transform)
        {
            avatarTransform = transform;
            if(transform != null && entity != null)
            {
                entity.SetTranslate(transform.position);
                entity.SetRotation(transform.rotation);
            }
        }

        /// <summary>
        /// Hiding moves the entity to InvisiblePosition instead of deactivating it; showing
        /// restores the stored transform, or leaves the entity where it is if none is stored.
        /// </summary>
        public void SetVisible(bool visible)
        {
            m_isAvatarVisible = visible;
            if(null != entity)
            {
                if (visible)
                {
                    SetTransform(avatarTransform);
                }
                else
                {
                    entity.SetTranslate(InvisiblePosition);
                }
            }
        }

        /// <summary>
        /// If the entity is still loading, showCreate makes OnEntityLoadComplete play the create
        /// animation and audio later.
        /// </summary>
        public void DoShowEffect()
        {
            if (entity == null)
                return;
            showCreate = true;
            entity.AddAttachment("SHOWFX:", effectFX, 1, 1.0f);
            if (m_isEntityLoaded)
            {
                PlayShowAnim();
                PlayShowAudio();
            }
        }

        /// <summary>
        /// Sex 2 selects the female list; every other value falls back to the male one.
        /// </summary>
        private string GetResourcePath(int job, int sex)
        {
            if (sex == 2)
                return GlobalStringData.ROLE_CREATE_AVATAR_FEMALE[job];
            return GlobalStringData.ROLE_CREATE_AVATAR_MALE[job];
        }

        private string GetAvatarPath(ushort job, ushort sex)
        {
            if (sex == 2)
                return GlobalStringData.PLAYER_RAWAVATARS_FEMALE[job];
            return GlobalStringData.PLAYER_RAWAVATARS_MALE[job];
        }

        /// <summary>
        /// free the loaded entity.
        /// </summary>
        public void DestroyAvatar()
        {
            effectFX = null;
            audio = null;
            
            m_isEntityLoaded = false;
            showCreate = false;
            avatarModelAnimator = null;
            if(entity != null)
            {
                EntityManager.Instance().RemoveEntity(entity);
                entity = null;
            }
        }

	    #endregion
	    #region IEntityListener Implementation
	
	    public void OnEntityLoadComplete(Entity entity)
	    {
		    // Events from any other entity, such as one already replaced, are ignored.
		    if(entity!=this.entity)
                return;
            PlayShowAnim();
            PlayShowAudio();
            
            Component[] comps = entity.gameObject.GetComponentsInChildren(typeof(Renderer));
            foreach(Component comp in comps)
            {
                Renderer renderer = comp as Renderer;
                renderer.enabled = true;
            }

            m_isEntityLoaded = true;

            // Visibility is reapplied after loading so a hidden avatar is moved away again.
            SetVisible(m_isAvatarVisible);

            if (onEntityLoadComplete != null)
            {
                onEntityLoadComplete();
            }
	    }

        public Callback onEntityLoadComplete;

        private void PlayShowAnim()
        {
            if (entity == null)
                return;
            Transform skeleton = entity.transform.FindChild("M_SKELETON");
            if (null == skeleton)
            {
                return;
            }
            avatarModelAnimator = skeleton.GetComponent<Animation>();
            if (null == avatarModelAnimator)
            {
                return;
            }
            // A fade time of 0 switches at once; the create animation is followed by the select
            // animation, queued with a 0.1 second fade.
            if (showCreate)
            {
                avatarModelAnimator.CrossFade(GlobalStringData.CREATE_ROLE_ANIMATION, 0);
                avatarModelAnimator.CrossFadeQueued(GlobalStringData.SELECT_ROLE_ANIMATION, 0.1f);
            }
            else
            {
                avatarModelAnimator.CrossFade(GlobalStringData.SELECT_ROLE_ANIMATION, 0);
            }
        }

        private void PlayShowAudio()
        {
            if (showCreate && !string.IsNullOrEmpty(audio))
            {
                Engine.Audio.AudioSystem.Instance().PlayMutexSound(audio);
            }
            
        }

	    public void OnEntityLoadProgress(float progress)
	    {
	    }

        /// <summary>
        /// Hiding each part as it loads keeps a half-built model from being drawn before
        /// OnEntityLoadComplete.
        /// </summary>
        public void OnComponentLoadComplete(EntityComponent comp)
        {
            GameObject go = comp.GetObject() as GameObject;
            if(go != null)
            {
                Component[] comps = go.gameObject.GetComponentsInChildren(typeof(Renderer));
                foreach (Component com in comps)
                {
                    Renderer renderer = com as Renderer;
                    renderer.enabled = false;
                }
            }
        }

        //Once entity drag,The role avatar should rotate
        public void OnEntityDrag(Vector3 deltaDegree)
        {
            if (entity == null) return;
            // Only horizontal drag counts: a deltaDegree.x of 10 turns the model -5 degrees about
            // Y, applied before the current local rotation.
            Quaternion delta = Quaternion.Euler(0, -0.5f * deltaDegree.x * rotateDeltaScale, 0) * entity.gameObject.transform.localRotation;
            entity.gameObject.transform.localRotation = delta;
        }
        #endregion
        #region IEntityTriggerListener Impelementation

        /// <summary>
        /// Only TYPE_TRIGGER properties are handled; xParam 1 parses resourceName as the shake
        /// value, and parse errors or other exceptions are swallowed.
        /// </summary>
        public virtual void OnTrigger(EntityComponentProperty trigger)
        {
            if (trigger.type != EntityComponentProperty.TYPE_TRIGGER)
            {
                return;
            }

            try
            {
                int triggerID = trigger.xParam;
                switch (triggerID)
                {
                    case 1:
                        WorldSingleton<CameraShakeController>.Instance().ActiveShake(ushort.Parse(trigger.resourceName));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }

        }
	    #endregion
    }
}
