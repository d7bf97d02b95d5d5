using System;
using System.Drawing;
using System.IO;
using System.Web.UI;
using System.Windows.Forms;
using Enterprise.Common.Collections;
using PostSharp.Laos;
using RichTextBox=System.Windows.Forms.RichTextBox;

namespace Enterprise.Ui.Mmc.Presentation.Helpers
{
    /// <summary>
    /// Позволяет формировать форматированный текст.
    /// </summary>
    /// <remarks>
    /// Экземпляр данного класса должен освобождаться явным вызовом метода
    /// <see cref="IDisposable.Dispose"/>.
    /// </remarks>
    public class FormattedTextBuilder : IDisposable
    {
        /// <summary>
        /// Элемент для работы с содержимым форматированного текста.
        /// </summary>
        private readonly RichTextBox _richTextBox;

        /// <summary>
        /// Строка для хранения форматированного текста в формате HTML.
        /// </summary>
        private readonly StringWriter _htmlStringWriter;

        /// <summary>
        /// Объект для записи форматированного текста в формате HTML.
        /// </summary>
        private readonly HtmlTextWriter _htmlTextWriter;

        /// <summary>
        /// Инициализирует новый экземпляр класса для работы с форматированным текстом.
        /// </summary>
        public FormattedTextBuilder()
        {
            // The RichTextBox holds the RTF and plain-text forms; the HtmlTextWriter builds the
            // HTML form in parallel, so every Write method must update both.
            _richTextBox = new RichTextBox();
            _htmlStringWriter = new StringWriter();
            _htmlTextWriter = new HtmlTextWriter(_htmlStringWriter);
            // The html and body tags are opened here and closed only by BuildHtml, so every
            // fragment written in between lands inside the body.
            _htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Html);
            _htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Body);
        }

        /// <summary>
        /// Возвращает форматированный текст формате RTF.
        /// </summary>
        /// <returns>Возвращает форматированный текст формате RTF.</returns>
        /// <seealso cref="BuildHtml" />
        /// <seealso cref="BuildPlainText" />
        [Log(AttributePriority = -15)]
        public string BuildRtf()
        {
            // Reading the RTF does not change state, so it can be called at any time and any
            // number of times.
            return _richTextBox.Rtf;
        }

        /// <summary>
        /// Возвращает форматированный текст в виде простого текста.
        /// </summary>
        /// <returns>Возвращает форматированный текст в виде простого текста.</returns>
        /// <seealso cref="BuildRtf" />
        /// <seealso cref="BuildHtml" />
        [Log(AttributePriority = -14)]
        public string BuildPlainText()
        {
            // Lines are rejoined with Environment.NewLine, so the line breaks in the result do not
            // depend on the breaks the control stores internally.
            return _richTextBox.Lines.JoinToString(Environment.NewLine);
        }

        /// <summary>
        /// Возвращает форматированный текст в формате HTML.
        /// </summary>
        /// <returns>Возвращает форматированный текст в формате HTML.</returns>
        /// <seealso cref="BuildRtf" />
        /// <seealso cref="BuildPlainText" />
        [Log(AttributePriority = -13)]
        public string BuildHtml()
        {
            const string emptyString = "";
            // These two RenderEndTag calls close body and then html. A second BuildHtml call
            // closes tags that are no longer open, and writes after it land outside html, so call
            // it once and last.
            _htmlTextWriter.RenderEndTag();
            _htmlTextWriter.RenderEndTag();
            _htmlTextWriter.Flush();
            // Line breaks that the writer adds for indentation are removed; visible breaks come
            // only from the br tags written by WriteNewLine.
            return _htmlStringWriter.GetStringBuilder().Replace(Environment.NewLine, emptyString).ToString();
        }

        /// <summary>
        /// Добавляет разрыв строки форматированного текста.
        /// </summary>
        /// <returns>Экземпляр класса, над которым произведена настоящая операция.</returns>
        [Log(AttributePriority = -12)]
        public FormattedTextBuilder WriteNewLine()
        {
            _richTextBox.AppendText(Environment.NewLine);
            _htmlTextWriter.WriteBreak();
            return this;
        }

        /// <summary>
        /// Добавляет новый текст с полужирным начертанием к форматированному тексту.
        /// </summary>
        /// <param name="text">Добавляемый полужирный начертанием текст.</param>
        /// <returns>Экземпляр класса, над которым произведена настоящая операция.</returns>
        /// <seealso cref="WriteText" />
        [Log(AttributePriority = -11)]
        public FormattedTextBuilder WriteBoldText(string text)
        {
            WriteAndSelectText(text);
            // Styling applies to the selection made by WriteAndSelectText, so it must follow the
            // append. Bold is set explicitly so the text does not inherit the previous run's
            // style.
            _richTextBox.SelectionFont = new Font(_richTextBox.Font, FontStyle.Bold);

            _htmlTextWriter.AddAttribute("style", "font-weight:bold");
            _htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            _htmlTextWriter.Write(text);
            _htmlTextWriter.RenderEndTag();

            return this;
        }

        /// <summary>
        /// Добавляет новый текст с обычным начертанием к форматированному тексту.
        /// </summary>
        /// <param name="text">Добавляемый текст с обычным начертанием.</param>
        /// <returns>Экземпляр класса, над которым произведена настоящая операция.</returns>
        /// <seealso cref="WriteBoldText" />
        [Log(AttributePriority = -10)]
        public FormattedTextBuilder WriteText(string text)
        {
            WriteAndSelectText(text);
            _richTextBox.SelectionFont = new Font(_richTextBox.Font, FontStyle.Regular);

            _htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            _htmlTextWriter.Write(text);
            _htmlTextWriter.RenderEndTag();

            return this;
        }

        /// <summary>
        /// Добавляет новый цветной текст к форматированному тексту.
        /// </summary>
        /// <param name="text">Добавляемый текст.</param>
        /// <param name="color">Цвет добавляемого текста.</param>
        [Log(AttributePriority = -9)]
        public void WriteColorText(string text, Color color)
        {
            WriteAndSelectText(text);
            // Unlike the other Write methods, this one returns nothing, so it cannot be chained.
            _richTextBox.SelectionColor = color;

            // Each channel is written as two hex digits and alpha is ignored, for example R=255,
            // G=128, B=0 gives color:#FF8000.
            _htmlTextWriter.AddAttribute("style", string.Format("color:#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B));
            _htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            _htmlTextWriter.Write(text);
            _htmlTextWriter.RenderEndTag();
        }

        /// <summary>
        /// Добавляет полужирный заголовок свойства с пробелом и текстом свойства к
        /// форматированному тексту.
        /// </summary>
        /// <param name="propertyHeader">Заголовок свойства.</param>
        /// <param name="propertyValue">Текстовое значение свойства.</param>
        [Log(AttributePriority = -8)]
        public void WriteProperty(string propertyHeader, string propertyValue)
        {
            // A null header or value fails in WriteAndSelectText, because text.Length is read
            // there.
            WriteBoldText(propertyHeader).WriteSpaceSeparator().WriteText(propertyValue).WriteNewLine();
        }

        public void Dispose()
        {
            // The HTML writer is disposed before the StringWriter it wraps. No HTML can be built
            // after disposal.
            _htmlTextWriter.Dispose();
            _htmlStringWriter.Dispose();
            _richTextBox.Dispose();
        }

        /// <summary>
        /// Добавляет указанный текст и выделяет его.
        /// </summary>
        /// <param name="text">Выделяемый текст.</param>
        private void WriteAndSelectText(string text)
        {
            // The start offset is taken before appending, so the selection covers exactly the new
            // text. An empty string gives a zero-length selection.
            var startPosition = _richTextBox.TextLength;
            _richTextBox.AppendText(text);
            _richTextBox.Select(startPosition, text.Length);
        }

        /// <summary>
        /// Добавляет текст пробела к форматированному тексту.
        /// </summary>
        /// <returns>Экземпляр класса, над которым произведена настоящая операция.</returns>
        private FormattedTextBuilder WriteSpaceSeparator()
        {
            _richTextBox.AppendText(" ");
            // The HTML form uses a non-breaking space so the gap between header and value is not
            // collapsed.
            _htmlTextWriter.Write("&nbsp;");
            return this;
        }
    }
}
