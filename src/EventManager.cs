/*
 * Runs a keyed event bus with pooled objects and handlers gated by conditions. Callers register
 * EventObjects under a main and sub key, attach handlers to states of a watched state object, and
 * build state trees whose conditions are re-evaluated on every Update. Events queued with
 * CreateEventRegister wait in lst_event until the next Update. Update first refreshes all state
 * trees, then moves the queue into cur_event and dispatches each event to the EventObject chain
 * under its keys. After dispatch, each Event and its EventParam go back to pools and may be handed
 * out again, so a handler should not keep either after it returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class EventManager
{
    public enum eEventDisseminate
    {
        None,
        Parent,
        Child
    }

    /// <summary>
    /// Payload handed to handlers. CreateEventParam&lt;T&gt; pools these per type name and clears
    /// only the param field on reuse.
    /// </summary>
    public class EventParam
    {
        public object param;

        public EventParam()
        { }

        /// <summary>
        /// Returns this so a value can be set inline, e.g. CreateEventParam().SetInfo(value).
        /// </summary>
        public EventParam SetInfo(object param_)
        {
            param = param_;
            return this;
        }
    }

    /// <summary>
    /// Unit of dispatch: main_key selects a group in dic_event_object and sub_key selects one chain
    /// inside that group.
    /// </summary>
    public class Event
    {
        // Main key of the in-game events (InGameManager); the same number as RootEventObject.InGame.
        public const int InGame = (int)RootEventObject.InGame;

        public int main_key;
        public int sub_key;
        public eEventDisseminate event_disseminate;
        public EventParam event_param;

        public MonoBehaviour occured_behaviour;

        public Event()
        {
        }

        /// <summary>
        /// Called on every reuse from the pool, so a recycled event never carries the previous
        /// param or behaviour.
        /// </summary>
        public void InitEvent(int main_key_, int sub_key_, eEventDisseminate event_disseminate_)
        {
            main_key = main_key_;
            sub_key = sub_key_;
            event_disseminate = event_disseminate_;
            event_param = null;
            occured_behaviour = null;
        }
    }

    /// <summary>
    /// Holds everything for one state object: every EventState keyed by state index, with state 0
    /// kept as top_state, the root that UpdateState evaluates each frame. It is a different class
    /// from EventObject.EventStateContainer, which is the one code inside EventObject sees under
    /// that name.
    /// </summary>
    private class EventStateContainer
    {
        public int object_index;
        public EventState top_state;
        public Dictionary<int, EventState> dic_state = new Dictionary<int, EventState>();
    }

    /// <summary>
    /// Handler holder registered under a main and sub key. Objects that share keys are linked into
    /// a tree through the parent, child and sibling fields, and dispatch walks that tree.
    /// </summary>
    public class EventObject
    {
        /// <summary>
        /// Handlers for one state index: positive_func runs while the state is true, negative_func
        /// while it is false. Both are multicast, so registering again adds a handler rather than
        /// replacing one.
        /// </summary>
        public class EventFuncContainer
        {
            public EventFunc positive_func;
            public EventFunc negative_func;
        }

        public class EventStateContainer
        {
            public bool positive;   //! 유무
            public int state;       //! 상태값
        }

        /// <summary>
        /// All pieces of one condition string share one multicast delegate, which runs only when
        /// every piece matches.
        /// </summary>
        public class EventFuncStateContainer
        {
            public EventFunc event_func;
            public List<EventStateContainer> lst_state = new List<EventStateContainer>();  //! 나와 결합될 상태값들
        }

        public EventObject parent;
        public EventObject child;
        public EventObject left_sibling;
        public EventObject right_sibling;

        public int main_key;
        public int sub_key;
        /// <summary>
        /// Every SetEventFunc call overwrites this, so all handlers on one object watch the same
        /// state object, whichever was set last.
        /// </summary>
        public int state_object_index;            //! 해당 이벤트가 감시할 이벤트 객체

        public GameObject top_parent;
        public GameObject cur_game_object;
        /// <summary>
        /// Count of transform ancestors, set by CalculateDepthAndTopParent and compared by
        /// SetRealation.
        /// </summary>
        public int depth;

        public Dictionary<int, EventFuncContainer> dic_event_func = new Dictionary<int, EventFuncContainer>();
        /// <summary>
        /// Keyed by the exact condition string, so "3,5" and "5,3" are parsed and stored as
        /// separate entries.
        /// </summary>
        public Dictionary<string, EventFuncStateContainer> dic_event_func_duplication = new Dictionary<string, EventFuncStateContainer>();

        public List<int> removed_event_func = new List<int>();
        /// <summary>
        /// Scratch list that CallFuncDuplication uses to hold removals until its enumeration ends;
        /// it is cleared after each pass.
        /// </summary>
        public List<string> removed_event_func_duplication = new List<string>();

        public EventObject()
        {
        }

        /// <summary>
        /// Resets every link and handler because objects come back from lst_waiting_object still
        /// holding state from an earlier use.
        /// </summary>
        public void SetEventObject(int main_key_, int sub_key_, GameObject game_object_)
        {
            main_key = main_key_;
            sub_key = sub_key_;
            top_parent = null;
            cur_game_object = game_object_;

            parent = null;
            child = null;
            left_sibling = null;
            right_sibling = null;

            dic_event_func.Clear();
            dic_event_func_duplication.Clear();

            CalculateDepthAndTopParent();
        }
        
        /// <summary>
        /// Walks transform.parent up to the root: for a GameObject at Canvas/Panel/Button, depth
        /// becomes 2 and top_parent becomes Canvas. With no GameObject set, it logs and returns,
        /// leaving depth unchanged.
        /// </summary>
        public void CalculateDepthAndTopParent()
        {
            if (cur_game_object == null)
            {
                LogMgr.Log(LogEnum.Default, "Warning, Not Set a cur_game_object");
                return;
            }
            depth = 0;
            GameObject parent_ = cur_game_object;
            while (parent_.transform.parent != null)
            {
                parent_ = parent_.transform.parent.gameObject;
                ++depth;
            }

            top_parent = parent_;
        }

        /// <summary>
        /// Finds or creates the container for state_index_ and adds the handler to its positive or
        /// negative delegate.
        /// </summary>
        public void SetEventFunc(int object_index_, int state_index_, EventFunc event_func_, bool positive_ = true)
        {
            state_object_index = object_index_;

            EventFuncContainer event_func_container;
            if (dic_event_func.ContainsKey(state_index_))
            {
                event_func_container = dic_event_func[state_index_];
            }
            else
            {
                event_func_container = new EventFuncContainer();
                dic_event_func.Add(state_index_, event_func_container);
            }

            if (positive_)
            {
                event_func_container.positive_func += event_func_;
            }
            else
            {
                event_func_container.negative_func += event_func_;
            }
        }

        /// <summary>
        /// Parses the comma-separated condition once per distinct string: "3,!5" requires state 3
        /// to be true and state 5 to be false. If the string was seen before, the handler is added
        /// to the existing entry.
        /// </summary>
        public void SetEventFunc(int object_index_, string state_index_, EventFunc event_func_)
        {
            bool true_ = true;
            state_object_index = object_index_;

            EventFuncStateContainer event_func_state_container;
            if (dic_event_func_duplication.ContainsKey(state_index_))
            {
                event_func_state_container = dic_event_func_duplication[state_index_];
            }
            else
            {
                event_func_state_container = new EventFuncStateContainer();

                {
                    EventStateContainer event_state_container_;
                    string[] state_strings = state_index_.Split(',');

                    for (int i = 0; i < state_strings.Length; ++i)
                    {
                        event_state_container_ = new EventStateContainer();

                        // A '!' anywhere in the piece marks it negated, and every '!' is stripped
                        // before parsing.
                        event_state_container_.positive = (state_strings[i].Contains("!") == true_) ? false : true;
                        state_strings[i] = state_strings[i].Replace("!", string.Empty);
                        // Int32.Parse throws on a piece that is not a number, such as the empty
                        // piece after a trailing comma, and the entry is then never stored.
                        event_state_container_.state = Int32.Parse(state_strings[i]);

                        event_func_state_container.lst_state.Add(event_state_container_);
                    }
                }

                dic_event_func_duplication.Add(state_index_, event_func_state_container);
            }

            event_func_state_container.event_func += event_func_;
        }

        /// <summary>
        /// Dispatches to the whole subtree first: the child, then the right sibling, each recursing
        /// the same way, and only then this object's own handlers. For a head A whose chain is A,
        /// C, B, handlers fire in the order B, C, A.
        /// </summary>
        public void CallFunc(Event event_)
        {
            if (child != null)
            {
                child.CallFunc(event_);
            }

            if (right_sibling != null)
            {
                right_sibling.CallFunc(event_);
            }

            // A handler must not add a new state index to this object while this loop runs,
            // because Dictionary enumeration throws after the collection changes.
            var itr = dic_event_func.GetEnumerator();
            while (itr.MoveNext())
            {
                var ms = itr.Current;

                // HasEventState and IsEventState index the containers directly and throw on a
                // missing key, so these checks must come first. A missing state skips the entry
                // without calling either handler.
                if (EventManager.instance.HasEventObject(state_object_index) == false)
                {
                    continue;
                }

                if (EventManager.instance.HasEventState(state_object_index, ms.Key) == false)
                {
                    continue;
                }

                if (EventManager.instance.IsEventState(state_object_index, ms.Key) == true)
                {
                    if (ms.Value.positive_func != null)
                    {
                        if (EventManager.instance.log == true)
                        {
                            LogMgr.Log(LogEnum.Default, "MainKey:{0}, SubKey:{1}, Func:{2}, Callee:{3}", event_.main_key, event_.sub_key, ms.Value.positive_func.Method.ToString(), ms.Value.positive_func.Method.ReflectedType);
                        }

                        ms.Value.positive_func(event_.event_param);
                    }
                }
                else
                {
                    if (ms.Value.negative_func != null)
                    {
                        if (EventManager.instance.log == true)
                        {
                            LogMgr.Log(LogEnum.Default, "MainKey:{0}, SubKey:{1}, Func:{2}, Callee:{3}", event_.main_key, event_.sub_key, ms.Value.negative_func.Method.ToString(), ms.Value.negative_func.Method.ReflectedType);
                        }

                        ms.Value.negative_func(event_.event_param);
                    }
                }
            }
        }

        /// <summary>
        /// Runs each condition-string handler whose pieces all match the current states, after the
        /// same child-then-sibling recursion as CallFunc.
        /// </summary>
        public void CallFuncDuplication(Event event_)
        {
            if (child != null)
            {
                child.CallFuncDuplication(event_);
            }

            if (right_sibling != null)
            {
                right_sibling.CallFuncDuplication(event_);
            }

            var itr = dic_event_func_duplication.GetEnumerator();
            while (itr.MoveNext())
            {
                var ms = itr.Current;

                // Entries whose delegate has become null are gathered here and removed after the
                // loop, since removing during enumeration would throw.
                if (ms.Value.event_func == null)
                {
                    removed_event_func_duplication.Add(ms.Key);
                    continue;
                }

                bool next_flag_ = false;
                for (int i = 0; i < ms.Value.lst_state.Count; ++i)
                {
                    // GetEventState returns false for a missing object or state. So a negated
                    // piece like "!7" is satisfied when state 7 was never created, and a plain "7"
                    // is not.
                    if (EventManager.instance.GetEventState(state_object_index, ms.Value.lst_state[i].state) != ms.Value.lst_state[i].positive)
                    {
                        next_flag_ = true;
                        break;
                    }
                }
                if (next_flag_ == true)
                {
                    continue;
                }

                if (EventManager.instance.log == true)
                {
                    LogMgr.Log(LogEnum.Default, "MainKey:{0}, SubKey:{1}, Func:{2}, Callee{3}", event_.main_key, event_.sub_key, ms.Value.event_func.Method.ToString(), ms.Value.event_func.Method.ReflectedType);
                }
                if (ms.Value.event_func != null)
                {
                    ms.Value.event_func(event_.event_param);
                }
            }

            for (int i = 0; i < removed_event_func_duplication.Count; ++i)
            {
                dic_event_func_duplication.Remove(removed_event_func_duplication[i]);
            }
            removed_event_func_duplication.Clear();
        }
    }

    /// <summary>
    /// Node of a per-object state tree. Its value comes from its SetState delegate, gated by its
    /// parent's value.
    /// </summary>
    public class EventState
    {
        /// <summary>
        /// Last value written by SetState; it stays false until the first CheckState reaches this
        /// node.
        /// </summary>
        bool state;

        List<EventState> lst_child_state;
        
        SetState EventSetState;

        public EventState(int object_index_, int index_, SetState set_state_)
        {
            lst_child_state = new List<EventState>();
            EventSetState = null;
            SetStateFunction(set_state_);
        }

        public void SetStateFunction(SetState set_state_)
        {
            EventSetState = set_state_;
        }

        /// <summary>
        /// There is no duplicate check, so a child added twice is visited twice per pass.
        /// </summary>
        public void RegisterChild(EventState child_event_state_)
        {
            lst_child_state.Add(child_event_state_);
        }

        public void UnRegisterChild(EventState child_event_state_)
        {
            // Matches by reference; removing a child that was never registered does nothing.
            EventState remove_event_state = lst_child_state.Find((EventState event_state) => { return event_state == child_event_state_; });
            if (remove_event_state == null)
            {
                return;
            }

            lst_child_state.Remove(remove_event_state);
        }

        /// <summary>
        /// Evaluates this node's own delegate and pushes the result down the tree.
        /// </summary>
        public void CheckState()
        {
            this.SetState(EventSetState());
        }
        
        /// <summary>
        /// A true node lets each child evaluate its own delegate, while a false node forces every
        /// descendant false without calling their delegates. So if the top state is false this
        /// frame, every state under it reads false even when its own condition holds.
        /// </summary>
        void SetState(bool state_)
        {
            state = state_;

            if (state == true)
            {
                for (int i = 0; i < lst_child_state.Count; ++i)
                {
                    lst_child_state[i].CheckState();
                }
            }
            else
            {
                for (int i = 0; i < lst_child_state.Count; ++i)
                {
                    lst_child_state[i].SetState(state);
                }
            }
        }

        public bool GetState()
        {
            return state;
        }
    }

    public delegate void EventFunc(EventParam param_);
    /// <summary>
    /// Condition evaluated for an EventState on each UpdateState pass.
    /// </summary>
    public delegate bool SetState();

    /// <summary>
    /// Built lazily by the instance property.
    /// </summary>
    private static EventManager instance_;

    // 이벤트 대기객체
    List<EventObject> lst_waiting_object = new List<EventObject>();

    // 3. 이벤트 데이터
    // 4 . 이벤트 오브젝트에서 쓰이는 이벤트 데이터
    List<Event> lst_waiting_event = new List<Event>();

    // 5 . 오브젝트에서 쓰이는 이벤트 데이터 의 이벤트 파라미터
    // 6 . 이벤트 데이터의 파라미터 객체
    Dictionary<string, List<EventParam>> dic_waiting_event_param = new Dictionary<string, List<EventParam>>();
    
    // 7. key로 묶인 이벤트 오브젝트
    Dictionary<int, Dictionary<int, EventObject>> dic_event_object = new Dictionary<int, Dictionary<int, EventObject>>();
    // 8. 이벤트 데이터
    List<EventManager.Event> cur_event = new List<Event>();
    // 9. key로 묶인 이벤트 데이터
    List<Event> lst_event = new List<Event>();

    //10 . 상태를 종류별로 묶는 컨테이너
    // 10-1 . 상태 컨테이너
    Dictionary<int, EventStateContainer> dic_event_state_container = new Dictionary<int, EventStateContainer>();

    private EventManager()
    { }

    /// <summary>
    /// Mirrors EventSystemObject.instance.log and is false when no such instance exists;
    /// assignments are ignored.
    /// </summary>
    public bool log
    {
        get { return (EventSystemObject.instance) ? EventSystemObject.instance.log : (false); }
        set { }
    }

    /// <summary>
    /// Created on first access; the private constructor makes this the only way to get one.
    /// </summary>
    public static EventManager instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new EventManager();
            }

            return instance_;
        }
    }

    /// <summary>
    /// Driven once per frame by EventSystemObject. States are refreshed before dispatch so handlers
    /// see this frame's values. Events registered while handlers run land in lst_event, not
    /// cur_event, and wait for the next Update.
    /// </summary>
    public void Update()
    {
        UpdateState();

        EventSwap();

        // ExcuteEvent ends in ReleaseEvent, which removes the event from cur_event; that removal
        // is what moves this loop forward.
        while (0 < cur_event.Count) 
        {
            Event event_ = cur_event[0];

			ExcuteEvent(event_);
        }
    }

    /// <summary>
    /// Only the head object stored for the key pair is called directly; CallFunc and
    /// CallFuncDuplication reach the rest of its chain by recursion. An event with no matching keys
    /// is still released.
    /// </summary>
    void ExcuteEvent(Event event_)
    {
        if (dic_event_object.ContainsKey(event_.main_key) == true)
        {
            Dictionary<int, EventObject> dic_container = dic_event_object[event_.main_key];
            if (dic_container.ContainsKey(event_.sub_key) == true)
            {
                dic_container[event_.sub_key].CallFunc(event_);
                dic_container[event_.sub_key].CallFuncDuplication(event_);
            }
        }

        ReleaseEvent(event_);
    }

    /// <summary>
    /// Moves queued events, in order, into cur_event for this frame's dispatch.
    /// </summary>
    public void EventSwap()
    {
        while (0 < lst_event.Count)
        {
            cur_event.Add(lst_event[0]);
            lst_event.Remove(lst_event[0]);
        }
    }

    /// <summary>
    /// Re-evaluates every state tree from its top state (index 0), which must exist for each object
    /// index that has a container.
    /// </summary>
    public void UpdateState()
    {
        var itr = dic_event_state_container.GetEnumerator();
        while (itr.MoveNext())
        {
            itr.Current.Value.top_state.CheckState();
        }
    }

    /// <summary>
    /// Uses sub key 0.
    /// </summary>
    public EventObject CreateEventObject(int main_key_, GameObject game_object_)
    {
        return CreateEventObject(main_key_, 0, game_object_);
    }

    /// <summary>
    /// Takes a pooled or new object, resets it for the given keys and GameObject, then links it
    /// into dic_event_object.
    /// </summary>
    public EventObject CreateEventObject(int main_key_, int sub_key_, GameObject game_object_)
    {
        EventObject event_object_ = CreateEventObject();
        if (event_object_ != null)
        {
            event_object_.SetEventObject(main_key_, sub_key_, game_object_);
        }

        RegisterEventObject(event_object_);

        return event_object_;
    }

    /// <summary>
    /// Reuses the most recently pooled object when one is available.
    /// </summary>
    EventObject CreateEventObject()
    {
        EventObject event_object;
        if (0 < lst_waiting_object.Count)
        {
            event_object = (EventObject)lst_waiting_object[lst_waiting_object.Count -1];
            lst_waiting_object.Remove(event_object);
        }
        else
        {
            event_object = new EventObject();
        }

        return event_object;
    }

    /// <summary>
    /// The first object for a key pair becomes the dictionary head. Each later one is inserted
    /// directly under the head as its child, pushing the previous child one step down, so
    /// registering A, B, C gives the chain A, C, B.
    /// </summary>
    void RegisterEventObject(EventObject register_event_object_)
    {
        if (register_event_object_ == null)
        {
            return;
        }

        if (dic_event_object.ContainsKey(register_event_object_.main_key) == false)
        {
            Dictionary<int, EventObject> new_dic = new Dictionary<int, EventObject>();
            if (new_dic == null)
            {
                return;
            }

            dic_event_object.Add(register_event_object_.main_key, new_dic);
        }

        Dictionary<int, EventObject> register_dic = dic_event_object[register_event_object_.main_key];

        if (register_dic.ContainsKey(register_event_object_.sub_key) == false)
        {
            register_dic.Add(register_event_object_.sub_key, register_event_object_);
        }
        else
        {
            EventObject event_object = register_dic[register_event_object_.sub_key];
            register_event_object_.child = event_object.child;
            event_object.child = register_event_object_;
            register_event_object_.parent = event_object;

            if (register_event_object_.child != null)
            {
                register_event_object_.child.parent = register_event_object_;
            }
        }
    }

    /// <summary>
    /// Looks up the head for the key pair and searches its chain; returns null when either key is
    /// absent.
    /// </summary>
    public EventObject FindEventObject(int main_key_, int sub_key, GameObject game_object_)
    {
        if (dic_event_object.ContainsKey(main_key_) == false)
        {
            return null;
        }

        Dictionary<int, EventObject> dic_event_object_ = dic_event_object[main_key_];
        if (dic_event_object_.ContainsKey(sub_key) == false)
        {
            return null;
        }

        EventObject event_object = (EventObject)dic_event_object_[sub_key];

        return FindEventObject(event_object, game_object_);
    }

    /// <summary>
    /// Depth-first search, following child links before right siblings; returns the first object
    /// bound to game_object_, or null.
    /// </summary>
    public EventObject FindEventObject(EventObject event_object_, GameObject game_object_)
    {
        if (event_object_.cur_game_object == game_object_)
        {
            return event_object_;
        }

        EventObject find_object = null;
        if (event_object_.child != null)
        {
            if ((find_object = FindEventObject(event_object_.child, game_object_)) != null)
            {
                return find_object;
            }
        }

        if (event_object_.right_sibling != null)
        {
            if ((find_object = FindEventObject(event_object_.right_sibling, game_object_)) != null)
            {
                return find_object;
            }
        }

        return null;
    }

    /// <summary>
    /// Links register_event_object_ by transform depth relative to event_object_, without touching
    /// dic_event_object. A shallower object takes event_object_'s place, including its siblings,
    /// and adopts it as a child. An object of equal depth goes right after it as a sibling. A
    /// deeper object is compared again against event_object_'s child, or becomes its child when
    /// there is none: depth 3 against a depth-1 node whose depth-2 child has no child ends up under
    /// that child.
    /// </summary>
    public void SetRealation(EventObject event_object_, EventObject register_event_object_)
    {
        if (register_event_object_.depth < event_object_.depth)
        {
            register_event_object_.parent = event_object_.parent;
            register_event_object_.child = event_object_;
            register_event_object_.left_sibling = event_object_.left_sibling;
            register_event_object_.right_sibling = event_object_.right_sibling;

            if (event_object_.parent != null && event_object_.parent.child == event_object_)
            {
                event_object_.parent.child = register_event_object_;
            }
            if (event_object_.left_sibling != null)
            {
                event_object_.left_sibling.right_sibling = register_event_object_;
            }
            if (event_object_.right_sibling != null)
            {
                event_object_.right_sibling.left_sibling = register_event_object_;
            }
            event_object_.left_sibling = null;
            event_object_.right_sibling = null;

            event_object_.parent = register_event_object_;
        }
        else if (register_event_object_.depth == event_object_.depth)
        {
            register_event_object_.right_sibling = event_object_.right_sibling;
            register_event_object_.left_sibling = event_object_;
            event_object_.right_sibling = register_event_object_;
        }
        else if (event_object_.child != null)
        {
            SetRealation(event_object_.child, register_event_object_);
        }
        else
        {
            event_object_.child = register_event_object_;
            register_event_object_.parent = event_object_;
        }
    }

    /// <summary>
    /// Keys are copied first because ReleaseEventObject(int) removes entries, and changing a
    /// dictionary while enumerating its keys throws.
    /// </summary>
    public void ReleaseEventObject()
    {
        if (log == true)
        {
            LogMgr.Log(LogEnum.Default, "ReleaseEventObject");
        }

        List<int> keys_ = new List<int>(dic_event_object.Keys);
        for (int i = 0; i < keys_.Count; ++i)
        {
            ReleaseEventObject(keys_[i]);
        }

        dic_event_object.Clear();
    }

    /// <summary>
    /// Only the head of each sub key goes back to the pool. Objects chained below it are not added,
    /// and the head keeps those links until SetEventObject clears them on reuse.
    /// </summary>
    public void ReleaseEventObject(int main_key_)
    {
        if (log == true)
        {
            LogMgr.Log(LogEnum.Default, "ReleaseEventObject MainKey : {0}", main_key_);
        }

        if (dic_event_object.ContainsKey(main_key_) == false)
        {
            return;
        }

        var itr = dic_event_object[main_key_].GetEnumerator();
        while (itr.MoveNext())
        {
            var ms = itr.Current;

            lst_waiting_object.Add(ms.Value);
        }

        dic_event_object.Remove(main_key_);
    }

    /// <summary>
    /// Pools the head stored under sub_key_ and removes that entry; a missing sub key removes
    /// nothing.
    /// </summary>
    public void ReleaseEventObject(int main_key_, int sub_key_)
    {
        if (log == true)
        {
            LogMgr.Log(LogEnum.Default, "ReleaseEventObject MainKey : {0}", main_key_);
        }

        if (dic_event_object.ContainsKey(main_key_) == false)
        {
            return;
        }

        var itr = dic_event_object[main_key_].GetEnumerator();
        while (itr.MoveNext())
        {
            var ms = itr.Current;

            if (ms.Value.sub_key == sub_key_)
            {
                lst_waiting_object.Add(ms.Value);
            }
        }

        dic_event_object[main_key_].Remove(sub_key_);
    }

    /// <summary>
    /// Unlinks one object and splices its neighbours together. The replacement is its first child,
    /// whose row of siblings then continues with the released object's right siblings; with no
    /// child, the replacement is its right sibling. Releasing head A, whose child is B and whose
    /// grandchild is C, makes B the new head, still holding C.
    /// </summary>
    public void ReleaseEventObject(EventObject event_object_)
    {
        if (log == true)
        {
            LogMgr.Log(LogEnum.Default, "ReleaseEventObject MainKey : {0}, SubKey : {1}", event_object_.main_key, event_object_.sub_key);
        }

        EventObject replace_ = event_object_.child;
        if (replace_ == null)
        {
            replace_ = event_object_.right_sibling;
        }
        else
        {
            EventObject last_ = replace_;
            while (last_.right_sibling != null)
            {
                last_ = last_.right_sibling;
            }
            last_.right_sibling = event_object_.right_sibling;
            if (event_object_.right_sibling != null)
            {
                event_object_.right_sibling.left_sibling = last_;
            }
        }

        if (replace_ != null)
        {
            replace_.parent = event_object_.parent;
            replace_.left_sibling = event_object_.left_sibling;
        }
        if (event_object_.left_sibling != null)
        {
            event_object_.left_sibling.right_sibling = replace_;
        }
        if (event_object_.parent != null && event_object_.parent.child == event_object_)
        {
            event_object_.parent.child = replace_;
        }

        Dictionary<int, EventObject> dic_;
        // The dictionary entry is replaced only if it still points at this object, so releasing an
        // object that is not the head leaves the head in place.
        if (dic_event_object.TryGetValue(event_object_.main_key, out dic_) == true && dic_.ContainsKey(event_object_.sub_key) == true && dic_[event_object_.sub_key] == event_object_)
        {
            if (replace_ != null)
            {
                dic_[event_object_.sub_key] = replace_;
            }
            else
            {
                dic_.Remove(event_object_.sub_key);
            }
        }

        event_object_.parent = null;
        event_object_.child = null;
        event_object_.left_sibling = null;
        event_object_.right_sibling = null;

        lst_waiting_object.Add(event_object_);
    }

    /// <summary>
    /// Pools and returns a base EventParam.
    /// </summary>
    public EventParam CreateEventParam()
    {
        return instance.CreateEventParam<EventParam>();
    }

    /// <summary>
    /// Pools per type name: pops the most recently released param of that name or builds a new one.
    /// Only param is cleared, so fields a subclass adds keep their values from the last use. This
    /// call also creates the pool list that ReleaseEventParam needs.
    /// </summary>
    public T CreateEventParam<T>() where T : EventParam, new()
    {
        List<EventParam> lst_temp_;
        Type type_ = typeof(T);

        if(dic_waiting_event_param.ContainsKey(type_.Name) == true)
        {
            lst_temp_ = dic_waiting_event_param[type_.Name];
        }
        else
        {
            lst_temp_ = new List<EventParam>();
            dic_waiting_event_param.Add(type_.Name, lst_temp_);
        }

        T event_param;
        if (0 < lst_temp_.Count)
        {
            event_param = lst_temp_[lst_temp_.Count - 1] as T;
            lst_temp_.Remove(event_param);
        }
        else
        {
            event_param = new T();
        }

        event_param.param = null;

        return event_param;
    }

    /// <summary>
    /// Returns a param to its type's pool. A type never requested through CreateEventParam has no
    /// pool list, so its params are not kept. The same object is never stored twice, so it cannot
    /// be handed to two callers at once.
    /// </summary>
    public void ReleaseEventParam(EventParam register_event_param_)
    {
        if (register_event_param_ == null)
        {
            return;
        }

        Type type_ = register_event_param_.GetType();
        if (dic_waiting_event_param.ContainsKey(type_.Name) == false)
        {
            return;
        }

        if (dic_waiting_event_param[type_.Name].Contains(register_event_param_) == true)
        {
            if (log == true)
            {
                LogMgr.Log(LogEnum.Default, "Warning : EventManager.ReleaseEventParam already register waiting dictionary");
            }
            return;
        }

        dic_waiting_event_param[type_.Name].Add(register_event_param_);
    }

    /// <summary>
    /// A lone key is the main key, as in ReleaseEventObject(int); the sub key is 0.
    /// </summary>
    public Event CreateEventRegister(int main_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None)
    {
        return instance.CreateEventRegister<EventParam>(main_key_, 0, event_disseminate_);
    }
    public Event CreateEventRegister<T>(int main_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None) where T : EventParam, new()
    {
        return instance.CreateEventRegister<T>(main_key_, 0, event_disseminate_);
    }

    public Event CreateEventRegister(int main_key_, int sub_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None)
    {
        return instance.CreateEventRegister<EventParam>(main_key_, sub_key_, event_disseminate_);
    }
    /// <summary>
    /// Runs the event right away instead of queuing it, so handlers fire before this call returns
    /// and states are not refreshed first. param_ is then offered back to its pool.
    /// </summary>
    public void CreateEventRegister(int main_key_, int sub_key_, EventParam param_, bool force_ = false, eEventDisseminate event_disseminate_ = eEventDisseminate.None)
    {
        Event event_ = CreateEvent(main_key_, sub_key_, event_disseminate_);
        event_.event_param = param_;
        ExcuteEvent(event_);
    }

    /// <summary>
    /// Queues the event and returns its param as P, for the caller to fill before the next Update.
    /// </summary>
    public P CreateEventRegisterReturnParam<P>(int main_key_, int sub_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None) where P : EventParam, new()
    {
        return (P)instance.CreateEventRegister<P>(main_key_, sub_key_, event_disseminate_).event_param;
    }
    /// <summary>
    /// Creates a pooled event with a fresh param of T and queues it for the next Update; the caller
    /// should fill the returned event before then.
    /// </summary>
    public Event CreateEventRegister<T>(int main_key_, int sub_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None) where T : EventParam, new()
    {
        Event event_ = CreateEvent(main_key_, sub_key_, event_disseminate_);
        event_.event_param = (EventParam)instance.CreateEventParam<T>();
        instance.RegisterEvent(event_);
        return event_;
    }

    /// <summary>
    /// Same as CreateEventRegister&lt;T&gt;, but returns the typed param instead of the event.
    /// </summary>
    public T CreateEventRegisterT<T>(int main_key_, int sub_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None) where T : EventParam, new()
    {
        Event event_ = CreateEvent(main_key_, sub_key_, event_disseminate_);
        event_.event_param = (EventParam)instance.CreateEventParam<T>();
        instance.RegisterEvent(event_);
        return event_.event_param as T;
    }

    /// <summary>
    /// Pops the most recently released event or builds a new one; InitEvent clears anything left
    /// from its last use.
    /// </summary>
    public Event CreateEvent(int main_key_, int sub_key_, eEventDisseminate event_disseminate_ = eEventDisseminate.None)
    {
        Event event_;
        if (0 < lst_waiting_event.Count)
        {
            event_ = lst_waiting_event[lst_waiting_event.Count - 1];
            lst_waiting_event.Remove(event_);
        }
        else
        {
            event_ = new Event();
        }

        if (event_ != null)
        {
            event_.InitEvent(main_key_, sub_key_, event_disseminate_);
        }

        return event_;
    }

    /// <summary>
    /// The Contains check keeps an event queued only once, even if it is registered twice before
    /// dispatch.
    /// </summary>
    public void RegisterEvent(Event event_)
    {
        if (log == true)
        {
            LogMgr.Log(LogEnum.Default, "RegisterEvent MainKey : {0}, SubKey : {1}", event_.main_key, event_.sub_key);
        }

        if (lst_event.Contains(event_) == false)
        {
            lst_event.Add(event_);
        }
    }

    /// <summary>
    /// Called after dispatch. Removing the event from cur_event advances Update's loop, and the
    /// event and its param go back to their pools.
    /// </summary>
    public void ReleaseEvent(Event event_)
    {
        if (cur_event.Contains(event_) == true)
        {
            cur_event.Remove(event_);
        }

        if (lst_waiting_event.Contains(event_) == false)
        {
            lst_waiting_event.Add(event_);
        }

        ReleaseEventParam(event_.event_param);
    }

    /// <summary>
    /// Builds one node of the state tree for object_index_. Index 0 becomes the top state; any
    /// other index is attached under parent_index_, which must already exist, or the node stays
    /// unattached, is never evaluated and reads false. A duplicate index is logged and ignored,
    /// though the container is still created.
    /// </summary>
    public void CreateEventState(int object_index_, int state_index_, int parent_index_, SetState set_state_)
    {
        if (dic_event_state_container.ContainsKey(object_index_) == false)
        {
            dic_event_state_container.Add(object_index_, new EventStateContainer());
        }

        EventState event_state_ = new EventState(object_index_, state_index_, set_state_);
        dic_event_state_container[object_index_].object_index = object_index_;

        if (dic_event_state_container[object_index_].dic_state.ContainsKey(state_index_) == true)
        {
            if (log == true)
            {
                LogMgr.Log(LogEnum.Default, "Warning : EventManager.CreateEvent : dic_event_state_container already have the key : {0}", state_index_);
            }
            return;
        }

        dic_event_state_container[object_index_].dic_state.Add(state_index_, event_state_);
        if (state_index_ == 0)
        {
            dic_event_state_container[object_index_].top_state = event_state_;
        }

        if (dic_event_state_container[object_index_].dic_state.ContainsKey(parent_index_) == false)
        {
            if (log == true)
            {
                LogMgr.Log(LogEnum.Default, "Warning : EventManager.CreateEvent : dic_event_state_container don't have the parent state");
            }
            return;
        }

        // State 0 passed as its own parent finds itself in the dictionary but is not made its own
        // child.
        if (parent_index_ != state_index_)
        {
            dic_event_state_container[object_index_].dic_state[parent_index_].RegisterChild(event_state_);
        }
    }

    /// <summary>
    /// Checks for a state container under object_index_, not for an entry in dic_event_object.
    /// </summary>
    public bool HasEventObject(int object_index_)
    {
        return dic_event_state_container.ContainsKey(object_index_);
    }

    /// <summary>
    /// Assumes the container exists and throws KeyNotFoundException otherwise, which is why
    /// CallFunc checks HasEventObject first.
    /// </summary>
    public bool HasEventState(int object_index_, int state_index_)
    {
        return (dic_event_state_container[object_index_].dic_state.ContainsKey(state_index_));
    }

    /// <summary>
    /// Throws if either key is missing; GetEventState is the version that returns false instead.
    /// </summary>
    public bool IsEventState(int object_index_, int state_index_)
    {
        return (dic_event_state_container[object_index_].dic_state[state_index_].GetState());
    }

    public bool GetEventState(int object_index_, int state_index_)
    {
        if (dic_event_state_container.ContainsKey(object_index_) == false)
        {
            return false;
        }

        if (dic_event_state_container[object_index_].dic_state.ContainsKey(state_index_) == false)
        {
            return false;
        }

        return (dic_event_state_container[object_index_].dic_state[state_index_].GetState());
    }

    /// <summary>
    /// Keys are copied first because ReleaseEventState(int) removes entries while this loop runs.
    /// </summary>
    public void ReleaseEventState()
    {
        List<int> keys_ = new List<int>(dic_event_state_container.Keys);
        for (int i = 0; i < keys_.Count; ++i)
        {
            ReleaseEventState(keys_[i]);
        }

        dic_event_state_container.Clear();
    }

    /// <summary>
    /// Drops the whole tree for this object index; its EventState nodes are not pooled.
    /// </summary>
    public void ReleaseEventState(int object_index_)
    {
        if (dic_event_state_container.ContainsKey(object_index_) == false)
        {
            return;
        }

        dic_event_state_container.Remove(object_index_);
    }
}
