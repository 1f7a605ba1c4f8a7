// Stand-in for the safety controller, and the program's start: it loads Main and runs one
// cycle per line of standard input.
using System;
using System.Linq;
using System.Reflection;

Main main = Controller.Load();
FieldInfo[] inputs = Controller.Fields(FieldType.Input, FieldType.SafeInput, FieldType.System);
FieldInfo[] outputs = Controller.Fields(FieldType.Output, FieldType.SafeOutput);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Sets Main's inputs and clock from name=value items; a bad item is reported and skipped.
    foreach (string item in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] pair = item.Split('=');
        FieldInfo field = inputs.FirstOrDefault(input => pair.Length == 2 && input.Name == pair[0]);
        if (field != null && int.TryParse(pair[1], out int value))
            Controller.Set(field, value);
        else
            Console.Error.WriteLine("skipped: " + item);
    }
    main.__Main();
    Console.WriteLine(string.Join(" ", outputs.Select(field => field.Name + "=" + ((bool)field.GetValue(null) ? 1 : 0))));
}

public static class Controller
{
    // Sets the constants of every class and creates Main's function blocks.
    public static Main Load()
    {
        foreach (Type type in typeof(Main).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                if (field.GetCustomAttribute<__FieldAttribute>() is { Type: FieldType.Constant } constant)
                    Controller.Set(field, constant.Value);
        Main main = new Main();
        foreach (FieldInfo field in typeof(Main).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (!field.FieldType.IsValueType)
                field.SetValue(main, Activator.CreateInstance(field.FieldType));
        return main;
    }

    // Main's static fields of these types, in declaration order.
    public static FieldInfo[] Fields(params FieldType[] types) =>
        typeof(Main).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(field => types.Contains(field.GetCustomAttribute<__FieldAttribute>().Type)).ToArray();

    public static void Set(FieldInfo field, int value) =>
        field.SetValue(null, field.FieldType == typeof(bool) ? (object)(value != 0) : value);
}
