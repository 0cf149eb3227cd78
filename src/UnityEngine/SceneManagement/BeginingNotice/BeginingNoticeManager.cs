/*
 * Runs a fixed sequence of start-up popups, one per step, after the first scene load that is not
 * in an exclusion list, and then destroys itself. Awake fills a queue of five delegates, registers
 * an EventManager state and a TUTORIAL event whose handler advances the queue, and marks the
 * object to survive scene loads. OnLevelWasLoaded enables the sequence and runs the first
 * delegate. Each ImplementNextBeginingNotice event then runs the next one, and the object is
 * destroyed once the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement.BeginingNotice
{
    public class BeginingNoticeManager : MonoBehaviour
    {
        #region Enum

        public enum BeginingNoticeEvent : int
        {
            ImplementNextBeginingNotice = 0,
        }

        public enum BeginingNoticeState : int
        {
            Default = 0,
        }

        #endregion

        #region Instance

        public static BeginingNoticeManager instance;

        #endregion

        #region Field

        /// <summary>
        /// Scene names whose load does not start the notices; matched by exact, case-sensitive
        /// name.
        /// </summary>
        private List<string> _lst_scene;
        private Queue<VoidVoidDelegate> _queue_event;
        /// <summary>
        /// Stays false until an eligible scene loads, so events arriving earlier do not consume the
        /// queue.
        /// </summary>
        private bool enable_implement_notice;

        private NGUIContainer ui_Container;

        #endregion

        #region Constructors

        public BeginingNoticeManager()
        {
            _lst_scene = new List<string>();

            _lst_scene.Add("GameOption");
            _lst_scene.Add("Login");
            _lst_scene.Add("Loading");
            _lst_scene.Add("TutorialScene_FV");
            _lst_scene.Add("CharacterSelect_Renewal");
            _lst_scene.Add("Prologue");
            _lst_scene.Add("Lobby");

            _queue_event = new Queue<VoidVoidDelegate>();
        }

        #endregion

        #region MonoBehavior

        private void Awake()
        {
            instance = this;

            this.ui_Container = new NGUIContainer(transform);

            // The sprite stays hidden until an eligible scene has loaded.
            this.ui_Container.GetNGUI<UISprite>("Sprite").gameObject.SetActive(false);

            _queue_event.Enqueue(
                new VoidVoidDelegate(delegate
                {
                    CommonMethod.CreateEventOpenFirstUpdate();
                }));

            _queue_event.Enqueue(
                new VoidVoidDelegate(delegate
                {
                    CommonMethod.CreateEventOpenEventBoard();
                }));

            _queue_event.Enqueue(
                new VoidVoidDelegate(delegate
                {
                    // A missing user info record is replaced by an empty RES_INIT so firstLogin
                    // can be read. On a first login the attendance popup opens; otherwise this
                    // step is skipped by advancing straight to the next delegate, which works
                    // because ImplementNotice dequeues before invoking.
                    if (NetworkData.UserInfo.instance.data == null)
                        NetworkData.UserInfo.instance.data = new RES_INIT();

                    if (NetworkData.UserInfo.instance.data.firstLogin)
                    {
                        CommonMethod.CreateEventOpenAttendance();
                    }
                    else
                    {
                        ImplementNotice();
                    }
                }));

            _queue_event.Enqueue(
                new VoidVoidDelegate(delegate
                {
                    SupportManager.instance.OpenSeasonRewardPopup();
                }));

            _queue_event.Enqueue(
                new VoidVoidDelegate(delegate
                {
                    CommonMethod.CreateEventOpenExceptionTutorial();
                }));

            EventManager.instance.CreateEventState(
                typeof(BeginingNoticeManager).GetHashCode(),
                (int)BeginingNoticeState.Default,
                (int)BeginingNoticeState.Default,
                delegate
                {
                    return true;
                });

            EventManager.EventObject event_object =
                    EventManager.instance.CreateEventObject(
                        EventManager.EventType.TUTORIAL,
                        (int)BeginingNoticeEvent.ImplementNextBeginingNotice,
                        gameObject);

            event_object.SetEventFunc(
                typeof(BeginingNoticeManager).GetHashCode(),
                (int)BeginingNoticeEvent.ImplementNextBeginingNotice,
                EventImplementNextNotice,
                true);

            Object.DontDestroyOnLoad(gameObject);
        }

        private void OnDestroy()
        {
            EventManager.instance.ReleaseEventObject(
                23);

            // Released with the same type-hash key used by CreateEventState in Awake.
            EventManager.instance.ReleaseEventState(
                typeof(BeginingNoticeManager).GetHashCode());
        }

        /// <summary>
        /// OnLevelWasLoaded
        /// scene이 로드 완료된 직후 호출됩니다.        
        /// </summary>
        private void OnLevelWasLoaded(int level_)
        {
            Scene scene;
            // Looks through the loaded scenes for those whose build index matches level_; if any
            // of them is excluded, the notices are not started.
            for (
                int indexOf_scene = SceneManager.sceneCount,
                i = 0;
                i < indexOf_scene;
                ++i)
            {
                if (SceneManager.GetSceneAt(i).buildIndex == level_)
                {
                    scene = SceneManager.GetSceneAt(i);
                    if (_lst_scene.Find(x => { return x.Equals(scene.name, StringComparison.Ordinal); }) != null)
                        return;
                }
            }

            // Later eligible scene loads also reach this point, and each advances the queue by one
            // step.
            this.enable_implement_notice = true;

            this.ui_Container.GetNGUI<UISprite>("Sprite").gameObject.SetActive(true);

            this.ImplementNotice();
        }

        #endregion

        #region Private Function

        private void ImplementNotice()
        {
            if (!this.enable_implement_notice)
                return;

            // A null delegate is still dequeued, so it uses up a step without showing anything.
            if (_queue_event.Count > 0)
            {
                VoidVoidDelegate function_event = _queue_event.Dequeue();

                if (function_event != null)
                    function_event();
            }

            // The object is destroyed right after the last delegate is invoked, not when the popup
            // it opened closes.
            if (_queue_event.Count <= 0)
            {
                Object.Destroy(gameObject);
            }
        }

        #endregion

        #region EventFunction

        private void EventImplementNextNotice(EventManager.EventParam param_)
        {
            ImplementNotice();
        }

        #endregion
    }
}
