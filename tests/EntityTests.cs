/*
 * Unit tests for the entity classes, with no database involved. They check that setters raise
 * change notifications, and that EntitySet and EntityRef keep both sides of an association in step
 * and copy the parent's id into the child's key. They also check that a foreign key refuses to
 * change once its reference holds a loaded or assigned value.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Xunit;

namespace Navigator.Brivetia.Services.MoveFunctions.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// Setting the same value a second time raises nothing, so the pair of events appears only
        /// once.
        /// </summary>
        [Fact]
        public void SettersRaiseChangingAndChangedEvents()
        {
            Car car = new Car();
            List<string> events = new List<string>();
            car.PropertyChanging += (sender, e) => events.Add("changing");
            car.PropertyChanged += (sender, e) => events.Add(e.PropertyName);

            car.Car_GarageNumber = "17";
            car.Car_GarageNumber = "17";

            Assert.Equal(new[] { "changing", "Car_GarageNumber" }, events);
        }

        /// <summary>
        /// Assigning from either side fills the other. Setting Car.Element adds the car to
        /// Element.Cars, and adding to a set fills the child's reference. In both cases the
        /// parent's id is copied into the key. Assigning null removes the car from the set and
        /// resets its key to 0.
        /// </summary>
        [Fact]
        public void AssigningAnAssociationFillsTheOtherSideAndCopiesTheKey()
        {
            Element element = new Element();
            element.Element_ID = 5;
            Car car = new Car();

            car.Element = element;
            Assert.Same(car, element.Cars.Single());
            Assert.Equal(5, car.Element_ID);

            AppProperty property = new AppProperty();
            property.AppProperty_ID = 9;
            ValueElementProperty value = new ValueElementProperty();
            property.ValueElementProperties.Add(value);
            Assert.Same(property, value.AppProperty);
            Assert.Equal(9, value.AppProperty_ID);

            ElementStatus status = new ElementStatus();
            status.ElementStatus_ID = 2;
            element.ElementStatus = status;
            Assert.Equal(2, element.ElementStatus_ID);

            car.Element = null;
            Assert.Empty(element.Cars);
            Assert.Equal(0, car.Element_ID);
        }

        /// <summary>
        /// Adding the element to state.Elements gives its reference a value, so changing
        /// ElementState_ID afterwards throws. The same holds for a car whose Element was assigned
        /// in its initializer.
        /// </summary>
        [Fact]
        public void ChangingAKeyWhileItsReferenceIsLoadedThrows()
        {
            ElementState state = new ElementState();
            state.ElementState_ID = 1;
            Element element = new Element();
            state.Elements.Add(element);

            Assert.Equal(1, element.ElementState_ID);
            Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => element.ElementState_ID = 2);
            Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => new Car { Element = new Element() }.Element_ID = 3);
        }
    }
}
