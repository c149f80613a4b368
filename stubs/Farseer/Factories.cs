// Replacement for Farseer Physics 2.x, written from the game's calls: the body, geom and joint factories.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        public Body CreateCircleBody(float radius, float mass) { return new Body { Mass = mass, MomentOfInertia = mass * radius * radius / 2 }; }
        public Body CreateCircleBody(PhysicsSimulator simulator, float radius, float mass) { return Added(simulator, CreateCircleBody(radius, mass)); }

        /// <summary>A body at the polygon's centroid with the polygon's moment of inertia.</summary>
        public Body CreatePolygonBody(Vertices vertices, float mass)
        {
            return new Body { Mass = mass, MomentOfInertia = mass * vertices.GetMomentOfInertia(), Position = vertices.GetCentroid() };
        }
        public Body CreatePolygonBody(PhysicsSimulator simulator, Vertices vertices, float mass) { return Added(simulator, CreatePolygonBody(vertices, mass)); }

        public Body CreateRectangleBody(PhysicsSimulator simulator, float width, float height, float mass)
        {
            return Added(simulator, new Body { Mass = mass, MomentOfInertia = mass * (width * width + height * height) / 12 });
        }

        static Body Added(PhysicsSimulator simulator, Body body) { simulator.Add(body); return body; }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        /// <summary>An n-gon: (r,0), then (r cos θ, −r sin θ).</summary>
        public Geom CreateCircleGeom(Body body, float radius, int numberOfEdges)
        {
            Vertices v = new Vertices();
            for (int i = 0; i < numberOfEdges; i++)
            {
                double a = MathHelper.TwoPi * i / numberOfEdges;
                v.Add(new Vector2((float)(radius * Math.Cos(a)), (float)(-radius * Math.Sin(a))));
            }
            return new Geom(body, v);
        }
        public Geom CreateCircleGeom(PhysicsSimulator simulator, Body body, float radius, int numberOfEdges) { return Added(simulator, CreateCircleGeom(body, radius, numberOfEdges)); }

        /// <summary>The points re-centred on their area centroid, in order (reversed if the shoelace sum is positive).</summary>
        public Geom CreatePolygonGeom(Body body, Vertices vertices, float collisionGridCellSize)
        {
            // collisionGridCellSize is ignored in this stub, which builds the geom from the
            // vertices alone; in Farseer 2.x it sets the cell size of the distance grid the geom
            // uses for narrow-phase collision.
            Vector2 c = vertices.GetCentroid();
            Vertices v = new Vertices();
            foreach (Vector2 p in vertices) v.Add(p - c);
            if (v.SignedArea() > 0) v.Reverse();
            return new Geom(body, v);
        }
        public Geom CreatePolygonGeom(PhysicsSimulator simulator, Body body, Vertices vertices, float collisionGridCellSize) { return Added(simulator, CreatePolygonGeom(body, vertices, collisionGridCellSize)); }

        /// <summary>
        /// As in CreatePolygonGeom, collisionGridCellSize is ignored here, unlike Farseer 2.x,
        /// where it sizes the geom's distance grid.
        /// </summary>
        public Geom CreateRectangleGeom(PhysicsSimulator simulator, Body body, float width, float height, float collisionGridCellSize)
        {
            float w = width / 2, h = height / 2;
            Vertices v = new Vertices { new Vector2(-w, -h), new Vector2(-w, h), new Vector2(w, h), new Vector2(w, -h) };
            v.SubDivideEdges(Math.Max(width, height) / 4);
            return Added(simulator, new Geom(body, v));
        }

        static Geom Added(PhysicsSimulator simulator, Geom geom) { simulator.Add(geom); return geom; }
    }

    public class JointFactory
    {
        public static readonly JointFactory Instance = new JointFactory();

        public RevoluteJoint CreateRevoluteJoint(PhysicsSimulator simulator, Body body1, Body body2, Vector2 anchor) { return Added(simulator, new RevoluteJoint(body1, body2, anchor)); }
        public AngleLimitJoint CreateAngleLimitJoint(PhysicsSimulator simulator, Body body1, Body body2, float lower, float upper) { return Added(simulator, new AngleLimitJoint(body1, body2, lower, upper)); }
        public AngleJoint CreateAngleJoint(PhysicsSimulator simulator, Body body1, Body body2) { return Added(simulator, new AngleJoint(body1, body2)); }

        static T Added<T>(PhysicsSimulator simulator, T joint) where T : Joint { simulator.Add(joint); return joint; }
    }
}
