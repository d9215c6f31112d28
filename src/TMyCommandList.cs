/*
 * Keeps a list of teams that is re-sorted by Number after every add or delete, and reports each
 * addition, change and removal through events. A team is created on demand when a player joins its
 * number, and removed when its last player leaves. Server updates find a team by Number and
 * overwrite its caption or statistics. The public mutators share one lock. Because C# locks are
 * reentrant, AddPlayerToCommand and DeletePlayerFromCommand can call AddCommand and DeleteCommand
 * while they already hold it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TMyCommandList
{
    List<TMyCommand> CommandList = new List<TMyCommand>();

    public event TAddCommand OnAddCommand;
    public event TChangeCommand OnChangeCommand;
    public event TDelCommand OnDelCommand;


    /// <summary>
    /// Each raise helper skips the call when no handler is attached.
    /// </summary>
    private void DoAddCommand(TMyCommand AMyCommand)
    {
        if (OnAddCommand != null)
            OnAddCommand(AMyCommand);
    }

    private void DoDelCommand(TMyCommand AMyCommand)
    {
        if (OnDelCommand != null)
            OnDelCommand(AMyCommand);
    }

    private void DoChangeCommand(TMyCommand AMyCommand)
    {
        if (OnChangeCommand != null)
            OnChangeCommand(AMyCommand);
    }

    /// <summary>
    /// количество команд
    /// </summary>
    public int CommandCount
    {
        get
        {
            return CommandList.Count;
        }
    }

    /// <summary>
    /// Сортировка по функциональному признаку
    /// </summary>
    public void SortOnLogical()
    {
        // Ascending by Number, so the indexes used by Commands follow team numbers.
        CommandList.Sort(delegate(TMyCommand Command1, TMyCommand Command2)
        {
            return Utils.MyCompareInt(Command1.Number, Command2.Number);
        });
    }

    /// <summary>
    /// Сортировка по результату игры
    /// </summary>
    public void SortOnStatistic()
    {
        CommandList.Sort(delegate(TMyCommand Command1, TMyCommand Command2)
        {
            // The arguments are swapped, so the higher score comes first. Ties go to the higher
            // accuracy, then to the lower Number.
            int lResult = Utils.MyCompareInt(Command2.ScoreFromServer, Command1.ScoreFromServer);
            if (lResult == 0)
            {
                lResult = Utils.MyCompareInt(Command2.AccuracyFromServer, Command1.AccuracyFromServer);
                if (lResult == 0)
                {
                    lResult = Utils.MyCompareInt(Command1.Number, Command2.Number);
                }
            }
            return lResult;
        });
    }

    object CriticalSection = new object();
    /// <summary>
    /// The UID given to the last team added; each new team takes the next one.
    /// </summary>
    float LastUID;
    /// <summary>
    /// добавить команду
    /// </summary>
    public TMyCommand AddCommand(int ACommandNumber)
    {
        lock (CriticalSection)
        {
            TMyCommand lNewCommand = new TMyCommand();

            // A count, so teams added in the same frame still get different UIDs.
            lNewCommand.UID = ++LastUID;

            // Запоняем команду
            CommandList.Add(lNewCommand);
            // добавили команду в списке
            lNewCommand.Number = ACommandNumber;

           
            // Number is set before this sort so the new team lands in its proper place. Both
            // events fire afterwards and inside the lock, so handlers see the sorted list.
            SortOnLogical();

            DoAddCommand(lNewCommand);
            // определяем задание команде
            DoChangeCommand(lNewCommand);

            return lNewCommand;
        }
    }

    public void DeleteCommand(int ACommandNumber)
    {
        lock (CriticalSection)
        {
            int lCommandIndex = 0;
            // An unknown number does nothing.
            if (FindCommand(ACommandNumber, out lCommandIndex))
            {
                TMyCommand lCommand = CommandList[lCommandIndex];

                // Raised before removal, so handlers can still find the team in the list.
                DoDelCommand(lCommand);

                lCommand = null;


                CommandList.RemoveAt(lCommandIndex);
                // сортировка списка
                SortOnLogical();
            }
        }
    }


    /// <summary>
    /// поиск команды по ее порядковому номеру в списке
    /// </summary>
    public bool FindCommand(int ACommandNumber, out int AFindedCommandIndex)
    {
        // Takes no lock of its own. It is a linear scan that returns the first match, so when
        // Numbers are duplicated only the first is found.
        TMyCommand lCommand = null;
        AFindedCommandIndex = -1;

        for (int i = 0; i < CommandList.Count; i++)
        {
            lCommand = CommandList[i];
            int lResultCompare = Utils.MyCompareInt(ACommandNumber, lCommand.Number);
            if (lResultCompare == 0)
            {
                AFindedCommandIndex = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Поиск команды по ее порядковому номеру в списке
    /// </summary>
    public bool FindCommand(int ACommandNumber, out TMyCommand AFindedCommand)
    {
        int lCommandIndex = 0;
        if (FindCommand(ACommandNumber, out lCommandIndex))
        {
            AFindedCommand = CommandList[lCommandIndex];
            return true;
        }
        else
        {
            AFindedCommand = null;
            return false;
        }
    }

    public void AddPlayerToCommand(int ACommandNumber)
    {
        lock (CriticalSection)
        {
            TMyCommand lCommand;
            if (!FindCommand(ACommandNumber, out lCommand))
            {
                // A missing team is created first. For example, the first player of team 2 creates
                // it, and the count then becomes 1.
                lCommand = AddCommand(ACommandNumber);
            }
            lCommand.PlayerCountInCommand++;
        }
    }

    public void DeletePlayerFromCommand(int ACommandNumber)
    {
        lock (CriticalSection)
        {
            TMyCommand lCommand;
            if (FindCommand(ACommandNumber, out lCommand))
            {
                lCommand.PlayerCountInCommand--;
                // Only a drop to exactly zero deletes the team. For example, two joins then two
                // leaves of team 2 remove it, and a further leave finds nothing to change.
                if (lCommand.PlayerCountInCommand == 0)
                {
                    DeleteCommand(lCommand.Number);
                    lCommand = null;
                }
            }
        }
    }


    public void ChangeCommandParam(int ACommandNumber, string ACommandCaption)
    {
        lock (CriticalSection)
        {
            int lCommandIndex = 0;
            if (FindCommand(ACommandNumber, out lCommandIndex))
            {
                TMyCommand lCommand = CommandList[lCommandIndex];

                lCommand.CaptionFromServer = ACommandCaption;
                // Any server update marks the team as no longer new before the handlers run.
                lCommand.NewCommand = false;
                DoChangeCommand(lCommand);
            }
        }
    }

    public void ChangeCommandState(int ACommandNumber, int ACommandScore, int ACommandTimeKT, int ACommandAccuracy)
    {
        lock (CriticalSection)
        {
            int lCommandIndex = 0;
            if (FindCommand(ACommandNumber, out lCommandIndex))
            {
                TMyCommand lCommand = CommandList[lCommandIndex];

                lCommand.ScoreFromServer = ACommandScore;
                lCommand.TimeKTFromServer = ACommandTimeKT;
                lCommand.AccuracyFromServer = ACommandAccuracy;

                lCommand.NewCommand = false;
                DoChangeCommand(lCommand);
            }
        }
    }


    /// <summary>
    /// AIndex is a position in the current sorted order, which shifts after every add, delete or
    /// sort. An out-of-range index throws from the List.
    /// </summary>
    public TMyCommand Commands(int AIndex)
    {
        lock (CriticalSection)
        {
            TMyCommand lCommand = CommandList[AIndex];
            return lCommand;
        }
    }
}
