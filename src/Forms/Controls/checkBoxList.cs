using System;
using System.ComponentModel;
using System.Windows.Forms;
using usefulLib;

namespace TelnoVik.KZ.COM.Forms.Controls
{
    /// <summary>
    /// Checked list with an optional "select all" entry. _breakItemCheck stops the ItemCheck
    /// handler from reacting to changes made in code.
    /// </summary>
    public class CheckBoxList : CheckedListBox, ICheckBoxList
    {
        #region Поля

        private const string SelectAll = "Выбрать Все";
        private int _indexSelectAll = -1;
        private bool _breakItemCheck;
        private readonly char _symbolDivide;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        #endregion

        #region Конструкторы

        /// <summary>
        /// конструктор объекта CheckBoxList 
        /// </summary>
        public CheckBoxList() :
            this(new Container())
        {
            
        }

        /// <summary>
        /// конструктор объекта CheckBoxList
        /// </summary>
        /// <param name="container">контейнер для объекта</param>
        public CheckBoxList(IContainer container) :
            this(container, '-')
        {

        }

        /// <summary>
        /// конструктор объекта CheckBoxList
        /// </summary>
        /// <param name="container">контейнер для объекта</param>
        /// <param name="symbolDivide">символ разделения ключ-значение</param>
        public CheckBoxList(IContainer container, char symbolDivide)
        {
            _symbolDivide = symbolDivide;
            container.Add(this);
            InitializeComponent();
        }
        #endregion
        
        #region Методы - Приватные

        /// <summary>
        /// Функция присвоения кода и описания из информации кода.
        /// </summary>
        /// <param name="input">Входной параметр - информация кода. Например, "НО-Новгородская область"</param>
        /// <param name="key">Код</param>
        /// <param name="value">Описание</param>
        private void GetKey(string input, out string key, out string value)
        {
            // Split at the first divider only, so a name may hold it ("Ханты-Мансийский АО"); the
            // spaces FillList puts around it ("key - value") are trimmed.
            if (input.IndexOf(_symbolDivide) > -1)
            {
                string[] tempStr = input.Split(new[] { _symbolDivide }, 2);
                key = tempStr[0].Trim();
                value = tempStr[1].Trim();
            }
            else
                value = key = input;
        }

        /// <summary>
        /// Событие устанавливает или проверяет выбранный объект
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KzCheckedList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_breakItemCheck)
                return;

            if (e.NewValue == CheckState.Checked) // выбираем
            {
                if (IsItemSelectAll(e.Index)) // выбираем SelectAll
                    SetAllItems(true);
                else //выбираем не All
                    CheckAllItemsChecked();
            }
            else// снимаем
            {
                if (IsItemSelectAll(e.Index)) // убираем SelectAll
                    SetAllItems(false);
                else //убираем не All
                {
                    // если был выбран All, снимаем его 
                    if (_indexSelectAll > -1 && GetItemCheckState(_indexSelectAll) != CheckState.Unchecked)
                    {
                        _breakItemCheck = true;
                        SetItemCheckState(_indexSelectAll, CheckState.Unchecked);
                        _breakItemCheck = false;
                    }
                }
            }
        }

        /// <summary>
        /// Проверка, что выбран элемент SelectAll
        /// </summary>
        /// <param name="index">Индекс элемента, который проверяем</param>
        /// <returns></returns>
        private bool IsItemSelectAll(int index)
        {
            if (_indexSelectAll > -1 && _indexSelectAll == index) 
                return true;
            return false;
        }

        /// <summary>
        /// Проверяем все ли элементны выбраны, и если да, то выбираем SelectAll
        /// </summary>
        private void CheckAllItemsChecked()
        {
            // Items.Count - 2 leaves out the "select all" entry and the item currently being
            // checked, which is not yet counted in CheckedIndices. For example, with 5 items the
            // last of 4 data items is being checked while 3 are counted.
            if (_indexSelectAll > -1 && Items.Count - 2 == CheckedIndices.Count)
            {
                _breakItemCheck = true;
                SetItemCheckState(_indexSelectAll, CheckState.Checked);
                _breakItemCheck = false;
            }
        }

        /// <summary>
        /// Событие, отлавливающее нажатия клавишь + (отстановить всех в checked) и - (поставить всех в unchecked)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KzCheckedList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Add)
                SetAllItems(true);
            else if (e.KeyData == Keys.Subtract)
                SetAllItems(false);
        }

        /// <summary>
        /// Выбор или сброс выбора у всех элементов
        /// </summary>
        /// <param name="flagChecked"></param>
        /// <param name="noChangeSelectAll"></param>
        private void SetAllItems(bool flagChecked, bool noChangeSelectAll)
        {
            try
            {
                _breakItemCheck = true;

                CheckState newCheckState = (flagChecked) ? CheckState.Checked : CheckState.Unchecked;

                for (int i = 0; i < Items.Count; i++)
                {
                    if (!noChangeSelectAll || !IsItemSelectAll(i))
                        if (GetItemCheckState(i) != newCheckState)
                            SetItemCheckState(i, newCheckState);
                }
            }
            catch (Exception)
            {
                throw new Exception("Исключение при попытке изменить состояние одного из элементов объекта CheckBoxList");
            }
            finally
            {
                _breakItemCheck = false;
            }
        }
        #endregion

        #region Методы - Публичные

        /// <summary>
        /// Заполнить список из Map-объекта (словаря)
        /// </summary>
        /// <param name="map"></param>
        public void FillList(IMapString map)
        {
            FillList(map, true);
        }

        /// <summary>
        /// Заполнить список из Map-объекта (словаря) с добавление элемента "Выбрать все"
        /// </summary>
        /// <param name="map"></param>
        /// <param name="addItemSelectAll">Добавить элемент selectAll</param>
        public void FillList(IMapString map, bool addItemSelectAll)
        {
            FillList(map, addItemSelectAll, true);
        }

        /// <summary>
        /// Заполнить список из Map-объекта (словаря) с добавление элемента "Выбрать все"
        /// </summary>
        /// <param name="map"></param>
        /// <param name="addItemSelectAll">Добавить элемент selectAll</param>
        /// <param name="appendToEndOfList">Куда добавлять элемент SelectAll (в начало или конец списка)</param>
        public void FillList(IMapString map, bool addItemSelectAll, bool appendToEndOfList)
        {
            Items.Clear();
            _indexSelectAll = -1;

            // заполняем CheckBokList из словаря
            for (bool isPos = map.InitIterator(); isPos; isPos = map.Next())
            {
                string key = map.GetCurKey();
                string value = map.GetCurValue();
                // The " - " joiner must match _symbolDivide for GetSelectedItems to split the text
                // back into key and value.
                if (key != value)
                    Items.Add(key + " - " + value);
                else
                    Items.Add(key);
            }

            if (addItemSelectAll)
                AddItemSelectAll(appendToEndOfList);
        }

        /// <summary>
        /// добавить элемент SelectAll в конец списка
        /// </summary>
        private void AddItemSelectAll()
        {
            AddItemSelectAll(true);
        }

        /// <summary>
        /// добавить элемент SelectAll (в начало или конец списка)
        /// </summary>
        /// <param name="appendToEndOfList">в начало или конец списка должен быть добавлен элемент</param>
        private void AddItemSelectAll(bool appendToEndOfList)
        {
            // At most one "select all" entry is added to a filled list.
            if (_indexSelectAll > -1) 
                return;

            // добавляет пункт "выбрать все"
            if (appendToEndOfList)
            {
                Items.Add(SelectAll);
                _indexSelectAll = Items.Count - 1;
            }
            else
            {
                Items.Insert(0, SelectAll);
                _indexSelectAll = 0;
            }
        }

        /// <summary>
        /// получить выбранные элементы списка
        /// </summary>
        /// <param name="map">словарь выбранных элементов</param>
        public void GetSelectedItems(ref IMapString map)
        {
            // The map is cleared first, and a duplicate key keeps the first value found.
            map.Clear();
            foreach (object indexItemObj in CheckedIndices)
            {
                int indexItem = (int) indexItemObj;
                if (IsItemSelectAll(indexItem))
                    continue;

                string key, value;
                GetKey(Items[indexItem].ToString(), out key, out value);
                if (!map.IsExist(key))
                    map.Add(key, value);
            }
        }

        /// <summary>
        /// выбрать (true) или отменить выбор (false) у всех элементов
        /// </summary>
        /// <param name="value">выбрать (true) или отменить выбор (false) у всех элементов</param>
        public void SetAllItems(bool value)
        {
            SetAllItems(value, false);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.CheckOnClick = true;
            this.ItemCheck += new ItemCheckEventHandler(KzCheckedList_ItemCheck);
            this.KeyDown += new KeyEventHandler(KzCheckedList_KeyDown);

            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
