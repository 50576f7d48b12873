// Starts the app on the phone's stand-ins, as Android starts it, and prints the page it shows.
using System;
using QR_Scanner;
using Xamarin.Forms;

Forms.Init();
var app = new App();
Forms.LoadApplication(app);
Console.WriteLine($"Page: {app.MainPage.Title}");
Print(app.MainPage);

static void Print(Element element)
{
    if (element is VisualElement view && !view.IsVisible)
        return;
    if (element is Label label)
        Console.WriteLine($"Label: {label.Text}");
    if (element is Button button)
        Console.WriteLine($"Button: {button.Text}");
    foreach (var child in ((IElementController)element).LogicalChildren)
        Print(child);
}
