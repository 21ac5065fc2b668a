/*
 * Disposable element with text fields, visibility, selection, an IShape parent, fill, stroke and
 * line width, style and theme calls, and Step values added by AddStep or AddSteps and removed by
 * RemoveStep. Position and size arrive through MoveTo, SetSize, SetRectangle and Scale, and
 * through the SetBounds and Arrange pairs, which also accept a LayoutFrame.
 */
namespace DalraVel
{
    public interface IShape:System.IDisposable
    {
        bool IsEnabled { get; set; }
        string Title { get; set; }
        string Caption { get; set; }
        string Tooltip { get; set; }
        string Description { get; set; }
        IShape Parent { get; set; }
        bool IsVisible { get; set; }
        void MoveTo (double x,double y);
        void SetSize(double width, double height);
        void SetBounds(double x,double y,double width,double height);
        void SetBounds(LayoutFrame frame);
        void Scale(double x, double y, double width, double height);
        void Reset();
        /// <summary>
        /// Edges can also be set one at a time; nothing declared here says how these setters and
        /// the rectangle calls combine, so implementers define it.
        /// </summary>
        double Left{get;set;}
        double Top { get; set; }
        double Right { get; set; }
        double Bottom { get; set; }
        FlagKind Fill { get; set; }
        Coordinates Stroke{get;set;}
        double LineWidth { get; set; }
        bool IsSelected { get; set; }
        void SetRectangle(double x, double y, double width, double height);
        void ApplyStyle(DirectionKind kind);
        void ApplyTheme(LevelKind kind);
        void Arrange(double x,double y,double width,double height);
        void Arrange(LayoutFrame frame);
        void AddStep(Step step);
        void RemoveStep(Step step);
        void AddSteps(System.Collections.Generic.List<Step> steps);
        void Clear();
    }
}
