/*
 * Developer command handler for a Unity object. On Awake it fills a table that maps lower-cased
 * command names to handlers, and a subclass can extend the table by overriding RegisterCommands.
 * Handlers receive the words after the command name, lower-cased, through GetArgs, and check each
 * position with IsSafeArg before reading it. One handler passes a fixed list of restore-box
 * entries to SupportManager as if a packet had arrived; the other switches or resets the game
 * language through GameOption.
 */
using System;
using System.Collections.Generic;
using MMO;

public class CustomGameCheat : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Keys are stored lower-cased by RegisterCommand, so a lookup must lower-case the typed name
    /// to match.
    /// </summary>
    Dictionary<string, Action<string[]>> commands = new Dictionary<string, Action<string[]>>();

    void Awake()
    {
        RegisterCommands();
    }

    /// <summary>
    /// Runs once from Awake; an override that adds commands should call this base version to keep
    /// both built-in ones.
    /// </summary>
    protected virtual void RegisterCommands()
    {
        RegisterCommand("OpenRestore",CommandOpenRestore);
        RegisterCommand("ChangeLanguage", CommandChangeLanguage);
    }

    /// <summary>
    /// Reports false for every message here; a subclass supplies the handling by overriding it.
    /// </summary>
    public virtual bool ExecuteCommand(string message)
    {
        return false;
    }

    void RegisterCommand(string command, Action<string[]> function)
    {
        // Dictionary.Add throws if the name is already registered, and names that differ only in
        // case collide because of the lower-casing.
        commands.Add(command.ToLower(), function);
    }

    /// <summary>
    /// Takes a message already split into words, with the command name first. Example:
    /// ["OpenRestore", "3"] becomes ["3"]. A lone command name yields null rather than an empty
    /// array, and IsSafeArg treats null as having no arguments.
    /// </summary>
    string[] GetArgs(string[] splitted)
    {
        if (splitted.Length >= 2)
        {
            // get args as string[]
            int length = splitted.Length - 1;
            string[] args = new string[length];
            Array.Copy(splitted, 1, args, 0, length);

            // lowercase all of them for convenience
            for (int i = 0; i < args.Length; ++i)
            {
                args[i] = args[i].ToLower();
            }
            return args;
        }
        return null;
    }

    // checks if args contains at least that many arguments
    bool IsSafeArg(string[] args, int index)
    {
        // Example: for args ["3"], index 0 passes and index 1 fails.
        return args != null && index < args.Length;
    }

    /// <summary>
    /// Builds ten fixed entries and passes the first N to the restore list handler, where N comes
    /// from the first argument and defaults to 10.
    /// </summary>
    void CommandOpenRestore(string[] args)
    {
        List<CSPACKET_RESTOREBOX_ITEM_INFO> items = new List<CSPACKET_RESTOREBOX_ITEM_INFO>();

        // The struct is declared without new, so C# requires every field to be assigned before the
        // value is added below; a field added to the struct must be set in each block.
        CSPACKET_RESTOREBOX_ITEM_INFO info0;
        info0.itemCode = 0;
        info0.itemGuid = 12011001;
        info0.belong = 1;
        info0.enchantLevel = 0;
        info0.expireDate = 100;
        info0.itemLevel = 10;
        info0.qualityGrade = 2;

        CSPACKET_RESTOREBOX_ITEM_INFO info1;
        info1.itemCode = 0;
        info1.itemGuid = 11017009;
        info1.belong = 0;
        info1.enchantLevel = 1;
        info1.expireDate = 200;
        info1.itemLevel = 9;
        info1.qualityGrade = 1;

        CSPACKET_RESTOREBOX_ITEM_INFO info2;
        info2.itemCode = 0;
        info2.itemGuid = 13012001;
        info2.belong = 1;
        info2.enchantLevel = 2;
        info2.expireDate = 300;
        info2.itemLevel = 8;
        info2.qualityGrade = 0;

        CSPACKET_RESTOREBOX_ITEM_INFO info3;
        info3.itemCode = 0;
        info3.itemGuid = 12013001;
        info3.belong = 0;
        info3.enchantLevel = 3;
        info3.expireDate = 400;
        info3.itemLevel = 7;
        info3.qualityGrade = 4;

        CSPACKET_RESTOREBOX_ITEM_INFO info4;
        info4.itemCode = 0;
        info4.itemGuid = 13014001;
        info4.belong = 1;
        info4.enchantLevel = 4;
        info4.expireDate = 500;
        info4.itemLevel = 6;
        info4.qualityGrade = 0;

        CSPACKET_RESTOREBOX_ITEM_INFO info5;
        info5.itemCode = 0;
        info5.itemGuid = 12015001;
        info5.belong = 0;
        info5.enchantLevel = 5;
        info5.expireDate = 600;
        info5.itemLevel = 5;
        info5.qualityGrade = 3;

        CSPACKET_RESTOREBOX_ITEM_INFO info6;
        info6.itemCode = 0;
        info6.itemGuid = 17016001;
        info6.belong = 1;
        info6.enchantLevel = 6;
        info6.expireDate = 700;
        info6.itemLevel = 4;
        info6.qualityGrade = 0;

        CSPACKET_RESTOREBOX_ITEM_INFO info7;
        info7.itemCode = 0;
        info7.itemGuid = 11011009;
        info7.belong = 0;
        info7.enchantLevel = 7;
        info7.expireDate = 800;
        info7.itemLevel = 3;
        info7.qualityGrade = 1;

        CSPACKET_RESTOREBOX_ITEM_INFO info8;
        info8.itemCode = 0;
        info8.itemGuid = 15012009;
        info8.belong = 1;
        info8.enchantLevel = 8;
        info8.expireDate = 900;
        info8.itemLevel = 2;
        info8.qualityGrade = 0;

        CSPACKET_RESTOREBOX_ITEM_INFO info9;
        info9.itemCode = 0;
        info9.itemGuid = 11013009;
        info9.belong = 0;
        info9.enchantLevel = 9;
        info9.expireDate = 1000;
        info9.itemLevel = 1;
        info9.qualityGrade = 2;

        items.Add(info0);
        items.Add(info1);
        items.Add(info2);
        items.Add(info3);
        items.Add(info4);
        items.Add(info5);
        items.Add(info6);
        items.Add(info7);
        items.Add(info8);
        items.Add(info9);

        List<CSPACKET_RESTOREBOX_ITEM_INFO> items2 = new List<CSPACKET_RESTOREBOX_ITEM_INFO>();
        int itemCount = 10;
        if (IsSafeArg(args, 0))
        {
            // int.Parse throws a FormatException for a non-numeric argument, so the command stops
            // here without sending anything.
            itemCount = int.Parse(args[0]);
        }

        // Capped at the ten built entries; a zero or negative count sends an empty list. Example:
        // argument "3" sends info0, info1 and info2.
        for(var i = 0; i < itemCount && i < items.Count; i++)
        {
            items2.Add(items[i]);
        }
        SupportManager.instance.OnRestoreItemListPacketReceived(items2);
    }

    void CommandChangeLanguage(string[] args)
    {
        // With no argument the command does nothing.
        if (IsSafeArg(args, 0))
        {
            string language = args[0];

            // Arguments arrive lower-cased, so "Reset" or "RESET" also lands here; any other word
            // goes to ChangeLanguage in lower case.
            if(language == "reset")
            {
                GameOption.instance.ResetLanguage();
            }
            else
            {
                GameOption.instance.ChangeLanguage(language);
            }
        }
    }
}
