// Stands in for the ReactiveUI.Fody weaver: weaves [Reactive] and [ObservableAsProperty] auto-properties.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

namespace ReactiveUI.Fody
{
    /// <summary>
    /// Rewrites [Reactive] setters to raise change notifications and [ObservableAsProperty] getters to read the
    /// helper stored by ToPropertyEx. Properties with hand-written bodies are left alone.
    /// </summary>
    public class ModuleWeaver : BaseModuleWeaver
    {
        private const string ReactiveAttribute = "ReactiveUI.Fody.Helpers.ReactiveAttribute";
        private const string ObservableAsPropertyAttribute = "ReactiveUI.Fody.Helpers.ObservableAsPropertyAttribute";

        public override IEnumerable<string> GetAssembliesForScanning()
        {
            yield return "ReactiveUI";
        }

        /// <summary>
        /// Only [Reactive] and [ObservableAsProperty] properties are rewritten here, whereas the
        /// ReactiveUI.Fody weaver also weaves [ReactiveDependency] properties; in this stub such
        /// properties keep their compiled bodies.
        /// </summary>
        public override void Execute()
        {
            var raiseAndSetIfChanged = ModuleDefinition.ImportReference(FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions")
                .Methods.Single(m => m.Name == "RaiseAndSetIfChanged"));
            var helperType = ModuleDefinition.ImportReference(FindTypeDefinition("ReactiveUI.ObservableAsPropertyHelper`1"));

            foreach (var property in ModuleDefinition.GetTypes().SelectMany(t => t.Properties).ToList())
            {
                var backingField = property.DeclaringType.Fields.SingleOrDefault(f => f.Name == $"<{property.Name}>k__BackingField");
                if (backingField == null)
                {
                    continue;
                }

                if (HasAttribute(property, ReactiveAttribute) && property.SetMethod != null)
                {
                    WeaveReactive(property, backingField, raiseAndSetIfChanged);
                }
                else if (HasAttribute(property, ObservableAsPropertyAttribute) || HasAttribute(property.GetMethod, ObservableAsPropertyAttribute))
                {
                    WeaveObservableAsProperty(property, helperType);
                }
            }
        }

        private static bool HasAttribute(ICustomAttributeProvider provider, string attribute)
        {
            return provider != null && provider.CustomAttributes.Any(a => a.AttributeType.FullName == attribute);
        }

        private static bool ImplementsReactiveObject(TypeDefinition type)
        {
            for (; type != null; type = type.BaseType?.Resolve())
            {
                if (type.Interfaces.Any(i => i.InterfaceType.FullName == "ReactiveUI.IReactiveObject"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The setter becomes <c>this.RaiseAndSetIfChanged(ref backingField, value, "Name")</c>.
        /// </summary>
        private void WeaveReactive(PropertyDefinition property, FieldDefinition backingField, MethodReference raiseAndSetIfChanged)
        {
            if (!ImplementsReactiveObject(property.DeclaringType))
            {
                WriteError($"{property.DeclaringType.FullName}.{property.Name} is [Reactive] but its type does not implement IReactiveObject.");
                return;
            }

            var setter = new GenericInstanceMethod(raiseAndSetIfChanged);
            setter.GenericArguments.Add(property.DeclaringType);
            setter.GenericArguments.Add(property.PropertyType);

            var il = ClearBody(property.SetMethod);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldflda, backingField);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(OpCodes.Call, setter);
            il.Emit(OpCodes.Pop);
            il.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// Adds the field "$Name" that ToPropertyEx fills; the getter returns its Value, or default while it is null.
        /// </summary>
        private void WeaveObservableAsProperty(PropertyDefinition property, TypeReference helperType)
        {
            var fieldType = helperType.MakeGenericInstanceType(property.PropertyType);
            var field = new FieldDefinition("$" + property.Name, FieldAttributes.Private, fieldType);
            property.DeclaringType.Fields.Add(field);
            var getValue = new MethodReference("get_Value", helperType.GenericParameters[0], fieldType) { HasThis = true };

            var il = ClearBody(property.GetMethod);
            var result = new VariableDefinition(property.PropertyType);
            il.Body.Variables.Add(result);
            il.Body.InitLocals = true;
            var returnDefault = il.Create(OpCodes.Ldloc, result);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Brfalse_S, returnDefault);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Callvirt, getValue);
            il.Emit(OpCodes.Ret);
            il.Append(returnDefault);
            il.Emit(OpCodes.Ret);
        }

        private static ILProcessor ClearBody(MethodDefinition method)
        {
            method.Body.Instructions.Clear();
            method.Body.Variables.Clear();
            method.Body.ExceptionHandlers.Clear();
            method.DebugInformation.SequencePoints.Clear();
            method.DebugInformation.Scope = null;
            return method.Body.GetILProcessor();
        }
    }
}
