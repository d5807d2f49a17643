using System;
using System.Linq;
using System.Windows.Forms;

namespace SyncTimeBRADALIA_Agent.Configuration.Controls
{
    /// <summary>
    /// Поле ввода интервала времени по маске "00:00:00/000" (чч:мм:сс/ммм).
    /// Text отдает и принимает TimeSpan в виде строки, поэтому привязка к свойству TimeSpan
    /// преобразует значение сама: 500 мс показывается как 00:00:00/500.
    /// </summary>
    public class TimeIntervalTextBox : MaskedTextBox
    {
        public override string Text
        {
            get
            {
                if (MaskedTextProvider == null)
                    return base.Text;
                // Позиции маски: часы 0-1, минуты 3-4, секунды 6-7, миллисекунды 9-11; пустые позиции - нули.
                string s = new string(MaskedTextProvider.ToDisplayString().Select(c => char.IsDigit(c) ? c : '0').ToArray());
                return new TimeSpan(0, int.Parse(s.Substring(0, 2)), int.Parse(s.Substring(3, 2)), int.Parse(s.Substring(6, 2)), int.Parse(s.Substring(9, 3))).ToString();
            }
            set
            {
                TimeSpan time;
                base.Text = TimeSpan.TryParse(value, out time) ? time.ToString("hhmmssfff") : value;
            }
        }
    }
}
