using System;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The character select scene (CharacterSelect_Renewal) as it holds its screen: the scene's support
    /// manager and QuickSDK handler, and the UI_CharacterSelect_Renewal object with its serialized fields
    /// (pages, the four class models with their "Model" and "Camera" children, the labels, sprites,
    /// buttons and the nickname input, and the select button the screen finds by name). The object wakes
    /// once its fields are set, as a loaded scene wakes its objects.
    /// </summary>
    internal static class CharacterSelectScene
    {
        public static UI_CharacterSelect_Renewal Open()
        {
            new GameObject("SupportManager").AddComponent<SupportManager>();
            new GameObject("QuickSDKEventHandler").AddComponent<QuickSDKEventHandler>();

            var root = new GameObject("UI_CharacterSelect_Renewal");
            root.SetActive(false);
            var screen = root.AddComponent<UI_CharacterSelect_Renewal>();

            screen.Page = Objects(root, "Page", 4);
            screen.CharacterObj = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject character = Child(root, "Character" + i);
                Child(character, "Model").AddComponent<Animator>();
                GameObject camera = Child(character, "Camera");
                camera.AddComponent<Animator>();
                Child(camera, "Rig");
                Child(camera, "Anchor");
                screen.CharacterObj[i] = character;
            }
            screen.CharacterCamera = Child(root, "CharacterCamera").transform;
            screen.SelectEffect = Child(root, "SelectEffect").transform;
            screen.BackButton = Child(root, "BackButton");

            screen.SelectInfoLabel = Labels(root, "SelectInfo", 3);
            screen.JobIcon = Sprites(root, "JobIcon", 4);
            screen.LvLabel = Labels(root, "Lv", 4);
            screen.BattlePowerIcon = Sprites(root, "BattlePowerIcon", 4);
            screen.BattlePowerLabel = Labels(root, "BattlePower", 4);
            screen.DiagramImg = Sprites(root, "Diagram", 1)[0];
            screen.DiagramLabel = Labels(root, "DiagramLabel", 5);
            screen.InfoName = Labels(root, "InfoName", 2);
            screen.InfoSubIcon = Sprites(root, "InfoSubIcon", 3);
            screen.InfoSubTitleLabel = Labels(root, "InfoSubTitle", 3);
            screen.InfoSubValueLabel = Labels(root, "InfoSubValue", 3);
            screen.SkipLabel = Labels(root, "Skip", 1)[0];
            screen.JobStepInfoTitleLabel = Labels(root, "JobStepTitle", 1)[0];
            screen.JobStepInfoStoryLabel = Labels(root, "JobStepStory", 1)[0];
            screen.JobStepsUI = new UI_CharacterSelect_Renewal.JobStepsUIGroup[2];
            for (int i = 0; i < 2; i++)
            {
                screen.JobStepsUI[i].Icon = Sprites(root, "JobStep" + i + "Icon", 1)[0];
                screen.JobStepsUI[i].Title = Labels(root, "JobStep" + i + "Title", 1)[0];
                screen.JobStepsUI[i].InfoTitleLabel = Labels(root, "JobStep" + i + "InfoTitle", 3);
                screen.JobStepsUI[i].InfoValueLabel = Labels(root, "JobStep" + i + "InfoValue", 3);
                screen.JobStepsUI[i].RepSkillLabel = Labels(root, "JobStep" + i + "RepSkill", 1)[0];
                screen.JobStepsUI[i].RepSkill = Sprites(root, "JobStep" + i + "Skill", 4);
            }
            screen.InputNameLabel = Labels(root, "InputName", 5);
            screen.InputButtons = new[] { Child(root, "Btn_Ok").AddComponent<UIButton>(), Child(root, "Btn_Random").AddComponent<UIButton>() };
            screen.InputName = Child(root, "Input").AddComponent<UIInput>();
            Child(root, "Btn_Select").AddComponent<UIButton>();
            Child(root, "txt_BtnSelect").AddComponent<UILabel>();

            root.SetActive(true);
            return screen;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        static GameObject[] Objects(GameObject parent, string name, int count)
        {
            var objects = new GameObject[count];
            for (int i = 0; i < count; i++)
                objects[i] = Child(parent, name + i);
            return objects;
        }

        static UILabel[] Labels(GameObject parent, string name, int count)
        {
            return Array.ConvertAll(Objects(parent, name, count), o => o.AddComponent<UILabel>());
        }

        static UISprite[] Sprites(GameObject parent, string name, int count)
        {
            return Array.ConvertAll(Objects(parent, name, count), o => o.AddComponent<UISprite>());
        }
    }
}
